// Plain stand-in for the game server's answers: tower, runes, shops, lucky cat, online and activity rewards, payment results.
using System;
using System.Collections.Generic;
using System.Linq;
using J = System.Collections.Generic.Dictionary<string, object>;

namespace GameServer
{
	public partial class Player
	{
		#region 试炼塔: c 当前关卡, h 最高通关; 战斗在客户端, q1 领宝箱即通关
		public int towerC, towerH;
		readonly HashSet<int> mStageTaken = new HashSet<int>();
		static List<int> TowerLevels(int _lv)
		{
			List<int> tList = new List<int>();
			foreach (var r in data.Rows("DB", "SELECT * FROM config_shilianta ORDER BY id")) if (Data.I(r, "needLv") <= _lv) tList.AddRange(Data.Ints(Data.S(r, "levelsList"), ';'));
			return tList;
		}
		J Tower()
		{
			List<int> tAll = TowerLevels(99);
			if (towerC == 0) towerC = tAll.Count > 0 ? tAll[0] : 0;
			List<J> tTs = Data.S(data.Level(towerC), "item").Split(';').Select(_t => _t.Split(',')).Where(_t => _t.Length == 3)
				.Select(_t => new J { { "g", int.Parse(_t[2]) }, { "i", int.Parse(_t[0]) }, { "n", int.Parse(_t[1]) } }).ToList();
			return new J { { "c", towerC }, { "h", towerH }, { "t", (int)(604800 - Now % 604800) }, { "t1", 0 }, { "sin", 0 }, { "a", 0 }, { "il", 0 }, { "w", 0 }, { "bl", 0 }, { "x", 0 }, { "ts", tTs } };
		}
		J TowerTake(int _c)
		{
			Tower();
			List<int> tOpen = TowerLevels(lv);
			if (_c != towerC || !tOpen.Contains(_c)) return Fail("还不能挑战这一关");
			J tReceive = GrantAll(FixedAward(data.Level(_c), 1));
			towerH = Math.Max(towerH, _c);
			List<int> tAll = TowerLevels(99);
			int tAt = tAll.IndexOf(_c);
			towerC = tAt + 1 < tAll.Count ? tAll[tAt + 1] : 801511;
			return Ok("tower", Tower(), "receive", tReceive);
		}
		//阶段奖励: 每层通关 (该层最后一关) 一份, 取 config_shilianta.dropList '#' 前的 "id{数量,类型"
		J StageAward()
		{
			List<J> tTs = new List<J>();
			foreach (var r in data.Rows("DB", "SELECT * FROM config_shilianta ORDER BY id"))
			{
				int tLast = Data.Ints(Data.S(r, "levelsList"), ';').Last();
				if (mStageTaken.Contains(tLast)) continue;
				foreach (string t in Data.S(r, "dropList").Split('#')[0].Split(';'))
				{
					string[] tPart = t.Split(','), tIdNum = tPart[0].Split('{');
					if (tPart.Length == 2 && tIdNum.Length == 2) tTs.Add(new J { { "t", int.Parse(tPart[1]) }, { "g", int.Parse(tIdNum[0]) }, { "n", int.Parse(tIdNum[1]) }, { "i", tLast } });
				}
			}
			return new J { { "ts", tTs } };
		}
		J StageTake(int _i)
		{
			J tReceive = new J();
			List<J> tList = ((List<J>)StageAward()["ts"]).Where(_t => (int)_t["i"] == _i).ToList();
			//客户端只在带着 stageaward 时刷新列表并提示 stat
			if (tList.Count == 0 || towerH < _i) { J tNo = Fail("还没有通过这一层"); tNo["stageaward"] = StageAward(); return tNo; }
			foreach (J t in tList) Grant((int)t["g"], (int)t["n"], tReceive);
			mStageTaken.Add(_i);
			return Ok("stageaward", StageAward(), "receive", tReceive, "stat", "领取成功");
		}
		//试炼塔的提示: 爬得最高的玩家
		static string TowerTips()
		{
			Player p = all.Values.OrderByDescending(_p => _p.towerH).First();
			return p.towerH == 0 ? "" : p.name + " 已通过试炼塔第" + p.towerH % 100000 / 100 + "层第" + p.towerH % 100 + "关！";
		}
		J TowerRank()
		{
			List<Player> tList = all.Values.Where(_p => _p.towerH > 0).OrderByDescending(_p => _p.towerH).ToList();
			int k = 0;
			return new J { { "r", tList.IndexOf(this) + 1 }, { "n", name }, { "l", towerH }, { "t", "" },
				{ "ts", tList.Take(50).Select(_p => new J { { "r", ++k }, { "n", _p.name }, { "l", _p.towerH }, { "t", "" } }).ToList() } };
		}
		#endregion

		#region 符文 (御守): i1 镶嵌, i2 卸下 (花费 removePrice), i3 强化 (消耗1个强化石), i4 出售
		J RuneAction(string _key, int _pet, int _rune)
		{
			Rune r = runes.FirstOrDefault(_r => _r.id == _rune);
			Pet p = FindPet(_pet);
			if (r == null) return Fail("御守不存在");
			var c = data.Row("DB", "config_rune", "id", r.cfg);
			switch (_key)
			{
				case "i1":
					if (p == null) return Fail("式神不存在");
					foreach (Rune o in runes.Where(_o => _o.pet == p.i && Data.I(data.Row("DB", "config_rune", "id", _o.cfg), "idx") == Data.I(c, "idx"))) o.pet = 0;
					r.pet = p.i;
					return Ok("pet", Pets(), "rune", Runes());
				case "i2":
					if (p == null || r.pet != p.i) return Fail("没有镶嵌这个御守");
					if (!PayCoin(Data.I(c, "removePrice"))) return Fail("铜币不足");
					r.pet = 0;
					return Ok("pet", Pets(), "rune", Runes(), "receive", new J { { "pet", new List<J> { PetJson(p) } } });
				case "i3":
					if (r.strenlv >= 15) return Fail("已经强化到最高");
					if (strenstone < 1) return Fail("强化石不足");
					strenstone--;
					bool tOk = rnd.Next(100) < 100 - r.strenlv * 6;
					if (tOk) r.strenlv++;
					Pet tOwner = FindPet(r.pet);
					J tReceive = tOwner == null ? new J { { "rune", new List<J> { RuneJson(r) } } } : new J { { "pet", new List<J> { PetJson(tOwner) } } };
					J tAnswer = Ok("pet", Pets(), "bag", Bag(), "receive", tReceive);
					tAnswer["rs"] = tOk ? "1" : "0";
					return tAnswer;
				default:
					if (r.pet != 0) return Fail("请先卸下御守");
					runes.Remove(r);
					s += Data.I(c, "salePrice");
					return Ok("rune", Runes());
			}
		}
		#endregion

		#region 商店: 荣誉商品 (j4) 与幻神石商品 (j5, 寄到邮箱), j6 买体力; 巫女之泪每天按VIP限购
		int mTearBuy;
		long mTearDay;
		int TearsLeft { get { if (mTearDay != Now / 86400) { mTearDay = Now / 86400; mTearBuy = 0; } return Math.Max(0, Data.I(Vip, "waterBuyNum") - mTearBuy); } }
		J HonorShop()
		{
			List<J> tGems = data.Rows("DB", "SELECT * FROM config_item WHERE buyPrice>0 ORDER BY id").Select(_r => new J { { "id", Data.I(_r, "id") }, { "kind", Data.I(_r, "id") }, { "num", 1 }, { "price", Data.I(_r, "buyPrice") }, { "cnt", Data.I(_r, "id") == TEAR ? TearsLeft : -1 } }).ToList();
			List<J> tHonor = new List<J>();
			foreach (var r in data.Rows("DB", "SELECT * FROM config_pvp ORDER BY id"))
			{
				int tKind = Data.I(r, "bossId");
				tHonor.Add(new J { { "id", tKind }, { "kind", tKind }, { "num", 1 }, { "price", 200 * Data.I(data.Base(tKind), "star") }, { "cnt", kinds.Contains(tKind) ? 0 : 1 } });
			}
			tHonor.AddRange(tGems.Select(_g => new J { { "id", _g["id"] }, { "kind", _g["kind"] }, { "num", 1 }, { "price", (int)_g["price"] * 5 }, { "cnt", _g["cnt"] } }));
			return new J { { "ts", tHonor }, { "gs", tGems } };
		}
		J ShopBuy(bool _honor, int _id)
		{
			J tItem = ((List<J>)HonorShop()[_honor ? "ts" : "gs"]).FirstOrDefault(_i => (int)_i["id"] == _id);
			if (tItem == null || (int)tItem["cnt"] == 0) return Fail("商品已售完");
			int tPrice = (int)tItem["price"];
			if (_honor ? honor < tPrice : g < tPrice) return Fail(_honor ? "荣誉不足" : "幻神石不足");
			if (_honor) honor -= tPrice; else PayGem(tPrice);
			if ((int)tItem["kind"] == TEAR) mTearBuy++;
			//幻神石商品寄到邮箱 (客户端提示已发送至邮箱), mcid 告诉客户端买到了什么
			if (!_honor)
			{
				SendMail("商店购买的物品", 0, (int)tItem["kind"], (int)tItem["num"]);
				return Ok("honorshop", HonorShop(), "mcid", tItem["kind"] + "," + tItem["num"]);
			}
			J tReceive = new J();
			Grant((int)tItem["kind"], (int)tItem["num"], tReceive);
			return Ok("honorshop", HonorShop(), "receive", tReceive);
		}
		#endregion

		#region 魔能商店: 8个栏位, 开4个; 铜币买, 幻神石刷新, 解锁下一个栏位
		List<J> mMagic;
		int mMagicOpen = 4;
		long mMagicAt;
		static readonly int[] sUnlockGem = { 100, 200, 300, 500 };
		J MagicShop()
		{
			if (mMagic == null || Now >= mMagicAt) RollMagic();
			List<J> tLocked = new List<J>();
			for (int k = mMagicOpen; k < 8; k++) tLocked.Add(new J { { "g", sUnlockGem[k - 4] }, { "s", 0 } });
			return new J { { "ts", mMagic }, { "fs", tLocked }, { "time", (int)(mMagicAt - Now) }, { "g", 20 } };
		}
		void RollMagic()
		{
			mMagicAt = Now + 3 * 3600;
			mMagic = new List<J>();
			List<int> tKinds = SummonPool(3, 4, 0);
			var tRunes = data.Rows("DB", "SELECT id FROM config_rune");
			var tItems = data.Rows("DB", "SELECT * FROM config_item WHERE buyPrice>0 AND sellPrice>0");
			for (int k = 1; k <= mMagicOpen; k++)
			{
				J m = new J { { "i", k }, { "flag", 0 }, { "ctype", 2 }, { "num", 1 }, { "reel", 0 } };
				int tWhat = rnd.Next(3);
				if (tWhat == 0 && tKinds.Count > 0)
				{
					int tKind = tKinds[rnd.Next(tKinds.Count)];
					m["kind"] = tKind;
					m["costsilver"] = Data.I(data.Base(tKind), "summonCost") * 10;
					m["ccb"] = PetJson(new Pet { ki = tKind, star = Data.I(data.Base(tKind), "star") });
				}
				else if (tWhat == 1 && tRunes.Count > 0)
				{
					int tCfg = Data.I(tRunes[rnd.Next(tRunes.Count)], "id");
					m["kind"] = tCfg;
					m["costsilver"] = Data.I(data.Row("DB", "config_rune", "id", tCfg), "salePrice") * 20;
					m["crb"] = RuneJson(new Rune { cfg = tCfg });
				}
				else
				{
					var r = tItems[rnd.Next(tItems.Count)];
					m["kind"] = m["reel"] = Data.I(r, "id");
					m["costsilver"] = Data.I(r, "sellPrice") * 2;
				}
				mMagic.Add(m);
			}
		}
		J MagicAction(string _key, int _i)
		{
			MagicShop();
			J tReceive = new J();
			if (_key == "j1")
			{
				J m = mMagic.FirstOrDefault(_m => (int)_m["i"] == _i);
				if (m == null || (int)m["flag"] == 1) return Fail("商品已售完");
				if (!PayCoin((int)m["costsilver"])) return Fail("铜币不足");
				m["flag"] = 1;
				Grant((int)m["kind"], (int)m["num"], tReceive);
			}
			else if (_key == "j2")
			{
				if (!PayGem(20)) return Fail("幻神石不足");
				RollMagic();
			}
			else
			{
				if (mMagicOpen >= 8) return Fail("栏位已全部开启");
				if (!PayGem(sUnlockGem[mMagicOpen - 4])) return Fail("幻神石不足");
				mMagicOpen++;
				RollMagic();
			}
			return Ok("magicshop", MagicShop(), "receive", tReceive, "stat", "");
		}
		#endregion

		#region 招财猫: 每天按VIP次数, 花幻神石换铜币, 随机倍数
		int mPlutusUsed;
		long mPlutusDay;
		int PlutusMax { get { return Data.I(Vip, "zhaocaimaoNum"); } }
		J Plutus()
		{
			if (mPlutusDay != Now / 86400) { mPlutusDay = Now / 86400; mPlutusUsed = 0; }
			return new J { { "n", mPlutusUsed + "/" + PlutusMax }, { "b", 10 + mPlutusUsed * 10 }, { "l", (5000 + lv * 500).ToString() } };
		}
		J PlutusTake()
		{
			Plutus();
			if (mPlutusUsed >= PlutusMax) return Fail("今天的次数已用完");
			if (!PayGem(10 + mPlutusUsed * 10)) return Fail("幻神石不足");
			mPlutusUsed++;
			int[] tRates = { 1, 1, 1, 2, 2, 3, 5 };
			int tRate = tRates[rnd.Next(tRates.Length)];
			s += (5000 + lv * 500) * tRate;
			return Ok("plutus", Plutus(), "rs", tRate.ToString());
		}
		#endregion

		#region 在线奖励 (按当天在线时长) 与开服奖励 (按登录天数)
		static readonly int[] sOnlineMin = { 5, 15, 30, 60, 120 };
		readonly HashSet<int> mOnlineTaken = new HashSet<int>();
		//今天上线的时刻: 新角色从创建时, 跨天从跨天后第一次查看时算起
		public long onlineSince = Now;
		long mOnlineDay = Now / 86400;
		J Online()
		{
			if (mOnlineDay != Now / 86400) { mOnlineDay = Now / 86400; mOnlineTaken.Clear(); onlineSince = Now; }
			long tMin = (Now - onlineSince) / 60;
			List<J> tTs = new List<J>();
			int tNext = 0;
			for (int k = 0; k < sOnlineMin.Length; k++)
			{
				int f = mOnlineTaken.Contains(k + 1) ? 2 : tMin >= sOnlineMin[k] ? 1 : 0;
				if (f == 0 && tNext == 0) tNext = (int)(sOnlineMin[k] * 60 - (Now - onlineSince));
				tTs.Add(new J { { "i", k + 1 }, { "f", f }, { "t", 0 }, { "id", 2002 }, { "num", 1000 * (k + 1) }, { "des", "在线" + sOnlineMin[k] + "分钟" } });
			}
			return new J { { "time", tNext }, { "ts", tTs } };
		}
		J OnlineTake(int _i)
		{
			J o = ((List<J>)Online()["ts"]).FirstOrDefault(_t => (int)_t["i"] == _i);
			if (o == null || (int)o["f"] != 1) return Fail("还不能领取");
			mOnlineTaken.Add(_i);
			return Ok("online", Online(), "receive", GrantAll("2002," + o["num"]));
		}

		readonly HashSet<long> mLoginDays = new HashSet<long> { Now / 86400 };
		readonly HashSet<int> mDayTaken = new HashSet<int>();
		J Dayline()
		{
			mLoginDays.Add(Now / 86400);
			List<J> tTs = new List<J>();
			for (int d = 1; d <= 7; d++)
				tTs.Add(new J { { "l", d }, { "i", d }, { "f", mDayTaken.Contains(d) ? 2 : mLoginDays.Count >= d ? 1 : 0 }, { "id", "2001," + d * 20 + ";2002," + d * 2000 }, { "des", "" } });
			return new J { { "ts", tTs }, { "g", "" } };
		}
		J DaylineTake(int _d)
		{
			J o = ((List<J>)Dayline()["ts"]).FirstOrDefault(_t => (int)_t["i"] == _d);
			if (o == null || (int)o["f"] != 1) return Fail("还不能领取");
			mDayTaken.Add(_d);
			return Ok("dayline", Dayline(), "receive", GrantAll((string)o["id"]));
		}
		#endregion

		#region 充值类活动: 月卡, 首充礼包, 成长基金, 累计充值/消费, 每日充值, 分享
		//月卡 (充值商品7): 购买立即得 CARD_GEM 幻神石, 有效 CARD_DAYS 天 (再买顺延); 每天的 CARD_DAILY 客户端没有领取的入口, 不发
		const int CARD = 7, CARD_GEM = 300, CARD_DAILY = 100, CARD_DAYS = 30;
		const double CARD_PRICE = 4.99;
		const string CARD_SKU = "month_card";
		long mCardEnd;
		J Card()
		{
			long tLeft = mCardEnd - Now / 86400;
			return new J { { "i", CARD.ToString() }, { "t", 2 }, { "r", CARD_PRICE }, { "g", CARD_GEM }, { "it", "" }, { "b", 0 }, { "f", tLeft > 0 ? 1 : 0 }, { "a", CARD_DAILY },
				{ "d", tLeft > 0 ? (int)tLeft : -1 }, { "title", "月卡" }, { "des", "每日登录可领取 " + CARD_DAILY + " 幻神石" }, { "s", CARD_SKU } };
		}
		const string FIRST_BAG = "2001,100;20002,1;2002,20000";
		const int GROWTH_VIP = 2;
		const string SHARE_AWARD = "2001,20";
		bool mFirstBag, mGrowth;
		readonly HashSet<int> mGrowthTaken = new HashSet<int>(), mShareTaken = new HashSet<int>();
		readonly HashSet<string> mSaleTaken = new HashSet<string>();
		J Growth()
		{
			List<J> tTs = new List<J>();
			int tSum = 0;
			for (int l = 10; l <= 40; tSum += l * 10, l += 10) tTs.Add(new J { { "i", l / 10 }, { "l", l }, { "f", mGrowthTaken.Contains(l / 10) ? 2 : mGrowth && lv >= l ? 1 : 0 }, { "id", "2001," + l * 10 } });
			//vip: 购买所需的VIP等级, goldsum: 各档奖励的幻神石总数
			return new J { { "ts", tTs }, { "flag", mGrowth ? 1 : 0 }, { "vip", GROWTH_VIP }, { "goldcost", 1000 }, { "goldsum", tSum } };
		}
		J GrowthAction(bool _buy, int _i)
		{
			if (_buy)
			{
				if (mGrowth || v < GROWTH_VIP) return Fail("VIP" + GROWTH_VIP + " 才能购买");
				if (!PayGem(1000)) return Fail("幻神石不足");
				mGrowth = true;
				return Ok("growth", Growth());
			}
			if (!mGrowth || lv < _i * 10 || mGrowthTaken.Contains(_i)) return Fail("还不能领取");
			mGrowthTaken.Add(_i);
			return Ok("growth", Growth(), "receive", GrantAll("2001," + _i * 100));
		}
		J SaleSts(bool _pay)
		{
			int tCnt = _pay ? paid : cost;
			List<J> tPs = new List<J>();
			int[] tTiers = _pay ? new[] { 60, 300, 1000 } : new[] { 500, 2000, 5000 };
			for (int k = 0; k < tTiers.Length; k++)
				tPs.Add(new J { { "i", k + 1 }, { "n", tTiers[k] }, { "f", mSaleTaken.Contains((_pay ? "p" : "c") + (k + 1)) ? 2 : tCnt >= tTiers[k] ? 1 : 0 }, { "info", "2002," + tTiers[k] * 20 } });
			return new J { { "btime", DateTime.Today.ToString("yyyy-MM-dd") }, { "etime", DateTime.Today.AddDays(7).ToString("yyyy-MM-dd") }, { "cnt", tCnt }, { "ps", tPs } };
		}
		J SaleAct() { return new J { { "paycnt", SaleSts(true) }, { "costcnt", SaleSts(false) } }; }
		//活动公告: 正在进行的累计充值与累计消费
		J ActivityNews()
		{
			List<J> tTs = new List<J>();
			foreach (bool tPay in new[] { true, false })
			{
				J t = SaleSts(tPay);
				List<J> tPs = (List<J>)t["ps"];
				tTs.Add(new J { { "i", tTs.Count + 1 }, { "title", tPay ? "累计充值" : "累计消费" }, { "time", t["btime"] + " ~ " + t["etime"] },
					{ "id", "铜币x" + string.Join("/", tPs.Select(_p => ((string)_p["info"]).Split(',')[1])) },
					{ "des", "活动期间" + (tPay ? "累计充值" : "累计消费") + "幻神石达到" + string.Join("/", tPs.Select(_p => _p["n"])) + "即可领取对应奖励。" } });
			}
			return new J { { "ts", tTs } };
		}
		J SaleTake(bool _pay, int _i)
		{
			J o = ((List<J>)SaleSts(_pay)["ps"]).FirstOrDefault(_t => (int)_t["i"] == _i);
			if (o == null || (int)o["f"] != 1) return Fail("还不能领取");
			mSaleTaken.Add((_pay ? "p" : "c") + _i);
			return Ok("receive", GrantAll((string)o["info"]));
		}
		long mDailyPaid = -1, mDailyTaken = -1;
		J DailyPay()
		{
			long tDay = Now / 86400;
			return new J { { "btime", DateTime.Today.ToString("yyyy-MM-dd") }, { "etime", DateTime.Today.AddDays(1).ToString("yyyy-MM-dd") },
				{ "ts", new List<J> { new J { { "m", 60 }, { "c", "2002,30000;20002,1" }, { "f", mDailyTaken == tDay ? 2 : mDailyPaid == tDay ? 1 : 0 }, { "d", 1 } } } } };
		}
		J DailyPayTake(int _d)
		{
			if (_d != 1 || mDailyPaid != Now / 86400 || mDailyTaken == Now / 86400) return Fail("还不能领取");
			mDailyTaken = Now / 86400;
			return new J { { "dailypay", DailyPay() }, { "receive", GrantAll("2002,30000;20002,1") }, { "cub", Cub() } };
		}
		J Share() { return new J { { "plat", "1,2,3,4" }, { "ts", new List<J> { new J { { "i", 1 }, { "f", mShareTaken.Contains((int)(Now / 86400)) ? 2 : 1 }, { "t", "分享送好礼" }, { "c", "分享游戏给好友, 每天可领一次奖励" }, { "g", SHARE_AWARD }, { "r", 20 } } } } }; }
		J ShareTake(int _i)
		{
			if (_i != 1 || !mShareTaken.Add((int)(Now / 86400))) return Fail("今天已经领过了");
			//奖励寄到邮箱, mcid 给客户端显示
			SendMail("分享送好礼", 0, Data.Ints(SHARE_AWARD, ',').ToArray());
			return Ok("share", Share(), "mcid", SHARE_AWARD);
		}
		#endregion

		#region 任务: config_task 的 1xx 每日 (每天重置), 2xx 挑战, 3xx 荣誉
		readonly Dictionary<string, int> mCount = new Dictionary<string, int>();
		readonly HashSet<int> mTaskTaken = new HashSet<int>();
		long mCountDay;
		static readonly string[] sTaskAc = { "daily", "challenge", "honor" };
		//计数, 以 "d:" 开头的每天清零
		public void Tick(string _what, int _n = 1)
		{
			if (mCountDay != Now / 86400)
			{
				mCountDay = Now / 86400;
				foreach (string k in mCount.Keys.Where(_k => _k.StartsWith("d:")).ToList()) mCount.Remove(k);
				mTaskTaken.RemoveWhere(_t => _t < 200);
			}
			mCount[_what] = (mCount.ContainsKey(_what) ? mCount[_what] : 0) + _n;
		}
		int Counted(string _what) { Tick(_what, 0); return mCount[_what]; }
		int TaskNum(int _id)
		{
			switch (_id)
			{
				case 101: return 1;
				case 102: return Counted("d:fight");
				case 103: return Counted("d:pvp");
				case 104: return Counted("d:strength");
				case 201: int b = BlockIds()[0]; return progress.ContainsKey(b) ? Data.Ints(Data.S(data.Row("DB", "config_block", "id", b), "levelsListNormal"), ';').Count(_l => _l <= progress[b]) : 0;
				case 202: return pets.Count;
				case 203: return TowerLevels(99).Take(10).Count(_l => _l <= towerH);
				case 301: return Counted("pvpwin");
				case 302: return Counted("streak");
				case 303: return Counted("honor");
			}
			return 0;
		}
		List<J> TaskItems(int _type)
		{
			return data.Rows("DB", "SELECT * FROM config_task WHERE id>=" + _type * 100 + " AND id<" + (_type + 1) * 100 + " ORDER BY id").Select(r =>
			{
				int tId = Data.I(r, "id"), tMax = Data.I(r, "max"), tNum = Math.Min(TaskNum(tId), tMax);
				return new J { { "id", tId }, { "num", tNum }, { "flag", mTaskTaken.Contains(tId) ? 2 : tNum >= tMax ? 1 : 0 } };
			}).ToList();
		}
		int TaskReady(int _type) { return TaskItems(_type).Count(_t => (int)_t["flag"] == 1); }
		J Tasks(int _type)
		{
			if (_type > 0) return new J { { sTaskAc[_type - 1], new J { { "ts", TaskItems(_type) } } } };
			J tAll = new J();
			for (int k = 1; k <= 3; k++) tAll[sTaskAc[k - 1]] = new J { { "ts", TaskItems(k) } };
			return new J { { "task", tAll }, { "daily", tAll["daily"] }, { "challenge", tAll["challenge"] }, { "honor", tAll["honor"] } };
		}
		J TaskTake(int _type, int _id)
		{
			J t = TaskItems(_type).FirstOrDefault(_t => (int)_t["id"] == _id);
			if (t == null || (int)t["flag"] != 1) return Fail("任务还没有完成");
			mTaskTaken.Add(_id);
			GrantAll(Data.S(data.Row("DB", "config_task", "id", _id), "award"));
			J tAnswer = Ok();
			foreach (var kv in Tasks(_type)) tAnswer[kv.Key] = kv.Value;
			return tAnswer;
		}
		#endregion

		#region 支付结果: 只有平台支付成功后客户端才会发 p4/p6 (回执 "iab@@订单@@商品@@价格" 的 base64)
		readonly HashSet<string> mPaidOrders = new HashSet<string>();
		double mRmb;
		J Paid(string _receipt)
		{
			string tText;
			try { tText = System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(_receipt.Replace(' ', '+'))); }
			catch (FormatException) { return Fail("支付回执无效"); }
			string[] t = tText.Split(new[] { "@@" }, StringSplitOptions.None);
			string tOrder = t.FirstOrDefault(mOrders.ContainsKey) ?? "";
			int tPack = tOrder.Length > 0 ? mOrders[tOrder] : 0;
			if (tPack == 0 || !mPaidOrders.Add(tOrder)) return Fail("订单不存在");
			bool tCard = tPack == CARD;
			int tGems = tCard ? CARD_GEM : sPacks[tPack - 1];
			g += tCard ? tGems : tGems + tGems / 10;
			paid += tGems;
			if (tCard) mCardEnd = Math.Max(mCardEnd, Now / 86400) + CARD_DAYS;
			mDailyPaid = Now / 86400;
			mRmb += tCard ? CARD_PRICE : sPrices[tPack - 1];
			while (data.Row("DB", "config_vip", "lv", v + 1) != null && paid >= Data.I(data.Row("DB", "config_vip", "lv", v + 1), "openGold")) v++;
			return Ok("palipay", Palipay(tPack, tOrder), "payratio", PayRatio());
		}
		#endregion
	}
}
