/*
 * Tests client rules by setting static state directly and calling the code under test: guide
 * parsing from the server's guide string, the order of the unit list, the element advantage table,
 * and the cf.txt asset config written by the update. The guide and sort tests write into shared
 * statics (Dt.inst.dGuide, Dt.inst.chooseFightTeamer, UWinTool.sortStyle). When they finish they
 * leave guiding off and the sort style at StrengthSort. The cf.txt test runs the game to the home
 * screen. It then compares the file with the first line of the online hash.txt and with the config
 * held in memory.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LitJson;
using mivitia.VeldeTor;
using Xunit;

public class RulesTests
{
	// 服务器的引导串 "id,条件;id" 是未完成的引导: 有则开启引导, 第一项为1时从第一步开始
	[Fact]
	public void J57_GuideListFromTheServerIsWhatIsHaveGuideReads()
	{
		// The string has three entries separated by ';'. The first id is 1, so GUIDE_STEP starts
		// at Step_one. Entry 401 carries condition 3, and entry 9 has no condition part. No entry
		// maps to Step_four, so IsHaveGuide must be false for it.
		Dt.inst.dGuide = RD.Create<RDGuide>(new DNetGuide { guides = "1,0;401,3;9" });
		RgDataGet.SetGuideData();
		Assert.True(Cf.IS_GUIDE);
		Assert.Equal(Cf.GuideStep.Step_one, Cf.GUIDE_STEP);
		Assert.True(Cf.IsHaveGuide(Cf.GuideStep.Step_four_one) && Cf.IsHaveGuide(Cf.GuideStep.Step_nine));
		Assert.False(Cf.IsHaveGuide(Cf.GuideStep.Step_four));
		Assert.Equal(3, Cf.GUIDE_ARR.Find(_g => _g.id == 401).condition);
		// Removing one step drops only that entry, so Step_one still reads as present afterwards.
		Cf.RemoveGuideInfo(Cf.GuideStep.Step_four_one);
		Assert.False(Cf.IsHaveGuide(Cf.GuideStep.Step_four_one));
		Assert.True(Cf.IsHaveGuide(Cf.GuideStep.Step_one));

		// An empty guide string must turn guiding off and put the step back to Step_defined, which
		// also leaves these statics clear for other tests.
		Dt.inst.dGuide = RD.Create<RDGuide>(new DNetGuide { guides = "" });
		RgDataGet.SetGuideData();
		Assert.False(Cf.IS_GUIDE);
		Assert.Equal(Cf.GuideStep.Step_defined, Cf.GUIDE_STEP);
	}

	// 式神列表 (UWinPet 的四种排序): 主要同伴总在最前, 其余按所选方式, 相同时新得到的 (id 大) 在前
	[Fact]
	public void J14_SortUnitKeepsTheLeaderFirstAndOrdersByTheChosenStyle()
	{
		// The ids double as the expected order. With StrengthSort, leader 1 comes first, then 5
		// (lv 30) and 2 (lv 20). Units 3 and 4 tie at lv 10, so the larger id 4 goes ahead of 3.
		// EvolveSort works the same way on star: 4 and 3 (star 4), then 2, then 5.
		RDUnit tLeader = Unit(1, 1, 1, Cf.ElementEnum.Dark, true);
		RDUnit tHigh = Unit(2, 20, 2, Cf.ElementEnum.Water);
		RDUnit tStar = Unit(3, 10, 4, Cf.ElementEnum.Fire);
		RDUnit tTwin = Unit(4, 10, 4, Cf.ElementEnum.Fire);
		RDUnit tTop = Unit(5, 30, 1, Cf.ElementEnum.Water);
		List<RDUnit> tList = new List<RDUnit> { tHigh, tStar, tLeader, tTwin, tTop };
		// RecentUseSort puts the fight team right after the leader, in this list's order: 3 then
		// 2. After them come the rest, larger id first: 5 then 4.
		Dt.inst.chooseFightTeamer = new List<RDUnit> { tStar, tHigh };

		Assert.Equal(new[] { 1, 5, 2, 4, 3 }, Sorted(tList, Cf.UnitSort.StrengthSort));
		Assert.Equal(new[] { 1, 4, 3, 2, 5 }, Sorted(tList, Cf.UnitSort.EvolveSort));
		Assert.Equal(new[] { 1, 2, 5, 4, 3 }, Sorted(tList, Cf.UnitSort.ElementSort));
		Assert.Equal(new[] { 1, 3, 2, 5, 4 }, Sorted(tList, Cf.UnitSort.RecentUseSort));
		// The sort style is a shared static, so it is reset here for code that reads it later.
		UWinTool.sortStyle = Cf.UnitSort.StrengthSort;
	}

	static RDUnit Unit(int _id, int _lv, int _star, Cf.ElementEnum _element, bool _leader = false)
	{
		return new RDUnit { id = _id, lv = _lv, star = _star, element = _element, leader = _leader };
	}

	/// <summary>
	/// The style is set just before SortUnit reads it, so two calls of this helper must not
	/// interleave. Only ids are returned, to keep the assertions short.
	/// </summary>
	static IEnumerable<int> Sorted(List<RDUnit> _list, Cf.UnitSort _style)
	{
		UWinTool.sortStyle = _style;
		return UWinTool.SortUnit(_list).Select(_u => _u.id);
	}

	// 帮助里的克制: 水克火, 火克风, 风克水, 光暗互克 (战斗伤害 ±30%, 五行相克图的箭头)
	[Fact]
	public void J31_ElementAdvantageFollowsTheHelpText()
	{
		// Each row is an (attacker, defender) pair where the attacker wins; the same pair reversed
		// counts as a loss. Light and Dark appear in both directions, so each beats the other.
		Cf.ElementEnum[,] tBeats = {
			{ Cf.ElementEnum.Water, Cf.ElementEnum.Fire }, { Cf.ElementEnum.Fire, Cf.ElementEnum.Wind },
			{ Cf.ElementEnum.Wind, Cf.ElementEnum.Water }, { Cf.ElementEnum.Light, Cf.ElementEnum.Dark }, { Cf.ElementEnum.Dark, Cf.ElementEnum.Light },
		};
		int tCount = 0;
		foreach (Cf.ElementEnum tAtk in System.Enum.GetValues(typeof(Cf.ElementEnum)))
		{
			foreach (Cf.ElementEnum tDef in System.Enum.GetValues(typeof(Cf.ElementEnum)))
			{
				bool tWin = false, tLose = false;
				for (int i = 0; i < tBeats.GetLength(0); i++)
				{
					tWin |= tBeats[i, 0] == tAtk && tBeats[i, 1] == tDef;
					tLose |= tBeats[i, 0] == tDef && tBeats[i, 1] == tAtk;
				}
				// A win is checked before a loss. Light vs Dark matches both a win row and a loss
				// row, and yields 1. A pair in no row, such as Water vs Water, yields 0.
				int tWant = tWin ? 1 : tLose ? -1 : 0;
				Assert.True(tWant == Cf.CheckAdditiveEffect(tAtk, tDef), tAtk + " vs " + tDef);
				tCount += tWant == 1 ? 1 : 0;
			}
		}
		// The table has five winning pairs, so across all attacker/defender combinations exactly
		// five may return 1.
		Assert.Equal(5, tCount);
	}

	// 进入主城前的更新写下的 cf.txt (LitJson) 与线上 hash.txt 的首行一致, 下次启动不必再下载; 读回来是同样的资源表
	[Fact]
	public void J03_CfTxtWrittenAfterTheUpdateMatchesTheServerHashAndReadsBack()
	{
		Game.Run(() =>
		{
			Game.Home();
			string tPath = Cf.clientAssetDirPath + "cf.txt";
			// Only the first line of hash.txt is compared; it must equal the hash of the cf.txt
			// just written.
			string tHash = new System.Net.WebClient().DownloadString(Cf.URL_RES_BASE_CONST + "hash.txt").Split('\n')[0];
			Assert.Equal(tHash, UtilHash.GetFileHash(tPath));

			AssetConfig tRead = JsonMapper.ToObject<AssetConfig>(File.ReadAllText(tPath));
			AssetConfig tHeld = RgAsset.instance.assetConfig;
			Assert.Equal(tHeld.dic.Keys, tRead.dic.Keys);
			foreach (string tGroup in tHeld.dic.Keys)
			{
				// Every item is joined into one string of its six fields, so the group's items
				// must match field by field and in the same order.
				Assert.Equal(tHeld.dic[tGroup].Select(_i => _i.n + "|" + _i.p + "|" + _i.v + "|" + _i.t + "|" + _i.m + "|" + _i.d),
					tRead.dic[tGroup].Select(_i => _i.n + "|" + _i.p + "|" + _i.v + "|" + _i.t + "|" + _i.m + "|" + _i.d));
			}
			// The DB group must list exactly four entries, each of type DB.
			Assert.True(tRead.dic[AssetConfig.RES_DB].Count == 4 && tRead.dic[AssetConfig.RES_DB].All(_i => _i.t == AssetType.DB));
		});
	}
}
