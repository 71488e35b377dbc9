/*
 * Checks that the client's records match the SQLite config tables and the server's answers. It
 * covers how the home answer joins pets, buildings and the map, how action answers reach the
 * handler for their key, how rewards merge into Dt.inst, and how tasks join config_task. Row reads
 * the first result row as invariant-culture strings, and Count builds on Row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LitJson;
using mivitia.VeldeTor;
using Mono.Data.Sqlite;
using UnityEngine;
using Xunit;

public class RecordsTests
{
	// 主页数据: 式神、建筑与地图的记录按 id 与数据库组合
	[Fact]
	public void J08_HomeAnswerJoinsPetsBuildingsAndMapWithTheDatabases()
	{
		Game.Run(() =>
		{
			Game.Home();
			RDUnit tPet = Dt.inst.dPetTest.unitList.Single();
			Assert.True(tPet.leader);
			Assert.Equal(Dt.inst.dCub.img, tPet.kindId);
			// At level 1, hp is power + powerGrow, and lvMax comes from config_eat_exp for the
			// pet's star.
			string[] tBase = Row(DbAccessUnit.Instance(), "SELECT b.name, b.element, b.power + b.powerGrow, e.lvMax FROM config_base b, config_eat_exp e WHERE e.star = b.star AND b.kindId = " + tPet.kindId);
			Assert.Equal(tBase, new[] { tPet.name, (int)tPet.element + "", tPet.hp + "", tPet.lvMax + "" });
			Assert.Equal(1, tPet.lv);

			List<RDBuild.RDBuildItem> tBuilds = Dt.inst.dBuild.buildList;
			// Count skips rows with id 0 or below, matching the set of buildings the client keeps.
			Assert.Equal(Count(DbAccessCommon.Instance(), "config_build"), tBuilds.Count);
			foreach (RDBuild.RDBuildItem tBuild in tBuilds)
			{
				Assert.Equal(Row(DbAccessCommon.Instance(), "SELECT name, maxLv FROM config_build WHERE id = " + (int)tBuild.idEnum), new[] { tBuild.name, tBuild.maxLv + "" });
			}

			// The first block of map 1 is the first entry in its semicolon-separated blockList.
			int tFirst = int.Parse(Row(DbAccessCommon.Instance(), "SELECT blockList FROM config_map WHERE id = 1")[0].Split(';')[0]);
			string[] tBlockRow = Row(DbAccessCommon.Instance(), "SELECT name, levelsListNormal FROM config_block WHERE id = " + tFirst);
			RDMap.Block tBlock = Dt.inst.dMapTest.mapList[0].blockDic[tFirst];
			Assert.Equal(tBlockRow[0], tBlock.name);
			Assert.Equal(0, tBlock.progress);
			// Each normal level id in the list becomes one entry in levelsNorDic.
			Assert.Equal(tBlockRow[1].Split(';').Length, tBlock.levelsNorDic.Count);
		});
	}

	// 行为的回答按回传的 key 交给处理者: 兑换成功记下奖励与新的 cub; 失败的 stat 只提示; 301 要重新登录
	[Fact]
	public void J52_ActionAnswerGoesToTheHandlerOfItsKeyAndFailuresChangeNothing()
	{
		Game.Run(() =>
		{
			Game.Home();
			UMain tMain = UI.instance.uMain;
			int tGem = Dt.inst.dCub.g;
			// Redeeming code VELDETOR with key h6 grants 100 gems.
			RgNetwork.SendHttp(tMain, "action", "&key=h6&b=VELDETOR");
			Game.Until(() => Dt.inst.dCub.g == tGem + 100);
			Assert.Equal(100, Dt.inst.dReceive.g);

			// The same code a second time is refused and the gems stay.
			RgNetwork.SendHttp(tMain, "action", "&key=h6&b=VELDETOR");
			Game.Until(() => Game.Shows("兑换码已经用过了"));
			Assert.Equal(tGem + 100, Dt.inst.dCub.g);

			// An invalid usk makes the server demand a new login, and nothing is granted.
			Dt.inst.dSgUsk = "expired";
			RgNetwork.SendHttp(tMain, "action", "&key=h6&b=WELCOME");
			Game.Until(() => Game.Shows("重新登入"));
			Assert.Equal(tGem + 100, Dt.inst.dCub.g);
		});
	}

	// 奖励并入 Dt: 同 id 的御守 (强化后的) 替换旧记录, 新的加入; 勾玉与道具加数量
	[Fact]
	public void J20_RewardsMergeIntoDtAndARuneWithTheSameIdReplacesItsRecord()
	{
		Game.Run(() =>
		{
			Game.Home();
			// Starts with runes 7 and 8 at strenLv 0 and two of essence 3011.
			RgModel tHave = JsonMapper.ToObject<RgModel>("{\"rune\":{\"ts\":[" + Rune(7, 0) + "," + Rune(8, 0) + "]},\"essence\":{\"ts\":[{\"id\":3011,\"num\":2}]}}");
			Dt.inst.dRune = RD.Create<RDNRune>(tHave.rune);
			Dt.inst.dEssenceTest = RD.Create<RDNEssence>(tHave.essence);
			// The answer brings rune 7 at strenLv 1, a new rune 9, three more of essence 3011 and
			// one item 20001.
			string tAnswer = "{\"receive\":{\"g\":100,\"rune\":[" + Rune(7, 1) + "," + Rune(9, 0) + "],\"essence\":[{\"id\":3011,\"num\":3}],\"item\":[{\"id\":20001,\"count\":1}]},\"key\":\"h6\"}";
			// The answer is passed the way the network layer does, as "v=" followed by the escaped
			// JSON.
			RgDataDecode.DecodeHttp(UI.instance.uMain, new Dictionary<object, object> { { "ac", "action" }, { "data", "v=" + Uri.EscapeDataString(tAnswer) }, { "actionCode", 0 } });

			// Rune 7 is replaced in place and rune 9 is appended, so the order is 7, 8, 9.
			Assert.Equal(new[] { 7, 8, 9 }, Dt.inst.dRune.runeList.Select(_r => _r.id));
			Assert.Equal(1, Dt.inst.dRune.runeList[0].strenLv);
			// Worked number: 2 + 3 = 5.
			Assert.Equal(5, Dt.inst.dEssenceTest.essenceList.Single(_e => _e.id == 3011).num);
			Assert.Equal(1, RDBag.bagList.Single(_b => _b.id == 20001).num);
			Assert.True(Dt.inst.dReceive.g == 100 && Dt.inst.dReceive.runeList.Count == 2);
		});
	}

	// 任务: 服务器只给 id 与进度, 名字与目标数来自 config_task; 表里没有的 id 不显示
	[Fact]
	public void J49_TaskProgressJoinsConfigTaskAndSkipsUnknownIds()
	{
		Game.Run(() =>
		{
			Game.Home();
			string tText = new System.Net.WebClient().DownloadString(Dt.inst.dServerURL + "ac.php?ac=task&uid=" + Dt.inst.dSgUid + "&usk=" + Dt.inst.dSgUsk);
			// Substring(2) drops the leading "v=" before the JSON is unescaped.
			RgModel tData = JsonMapper.ToObject<RgModel>(WWW.UnEscapeURL(tText.Substring(2)));
			// An id missing from config_task is added to check that it gets dropped.
			tData.daily.ts.Add(new DNetTask.Item { id = 999999, num = 1 });
			RDTask tDaily = RD.Create<RDTask>(tData.daily);

			Assert.Equal(tData.daily.ts.Count - 1, tDaily.list.Count);
			RDTask.RDTaskItem tLogin = tDaily.list.Single(_t => _t.id == 101);
			Assert.Equal(Row(DbAccessCommon.Instance(), "SELECT name, max, award FROM config_task WHERE id = 101"), new[] { tLogin.name, tLogin.max + "", tLogin.award });
			Assert.True(tLogin.num == 1 && tLogin.flag == 1);
		});
	}

	static string Rune(int _id, int _strenLv)
	{
		return "{\"id\":" + _id + ",\"setid\":1,\"idx\":1,\"strenlv\":" + _strenLv + ",\"star\":1,\"quality\":1,\"removePrice\":100,\"salePrice\":50,"
			+ "\"mainProp\":{\"id\":1,\"value\":50},\"prefProp\":{\"id\":2,\"value\":0.05},\"extProp\":[{\"id\":3,\"value\":10}]}";
	}

	static string[] Row(DbAccess _db, string _sql)
	{
		SqliteDataReader tReader = _db.ExecuteQuery(_sql);
		Assert.True(tReader.Read(), _sql);
		// Invariant culture keeps decimal values formatted the same way on every machine.
		string[] tRow = Enumerable.Range(0, tReader.FieldCount).Select(_i => Convert.ToString(tReader[_i], System.Globalization.CultureInfo.InvariantCulture)).ToArray();
		tReader.Close();
		return tRow;
	}

	static int Count(DbAccess _db, string _table)
	{
		// Only rows with id above 0 are counted.
		return int.Parse(Row(_db, "SELECT COUNT(*) FROM " + _table + " WHERE id > 0")[0]);
	}
}
