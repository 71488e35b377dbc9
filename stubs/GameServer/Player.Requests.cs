// Plain stand-in for the game server's answers: the ac values and the action keys, computed on the player and the game's data.
using System;
using System.Collections.Generic;
using System.Linq;
using J = System.Collections.Generic.Dictionary<string, object>;
using Q = GameServer.Server.Q;

namespace GameServer
{
	public partial class Player
	{
		//本服全部玩家 (sguid -> 玩家), 聊天与跑马灯
		public static readonly Dictionary<string, Player> all = new Dictionary<string, Player>();
		static readonly List<J> sChat = new List<J>();
		static readonly List<string> sRunning = new List<string>();
		static int sChatId;

		//开服公告; 本服原有的玩家向聊天打招呼, 第一位向每个新玩家申请好友
		public static void Greet()
		{
			sRunning.Add("欢迎来到本服, 祝大家游戏愉快！");
			foreach (Player p in all.Values) p.Chat(1, "大家好, 我是" + p.name);
		}
		public void Welcome() { Player f = all.Values.First(); if (f != this) invites.Add(f.uid); }

		public static Player ByName(string _name) { return all.Values.FirstOrDefault(_p => _p.name == _name); }
		Player Other(string _uid) { Player p; return all.TryGetValue(_uid ?? "", out p) && p != this ? p : null; }

		static readonly string[] sNameA = { "风", "雪", "月", "星", "云", "夜", "霜", "岚", "樱", "焰" };
		static readonly string[] sNameB = { "之", "间", "野", "川", "原", "宫", "森", "" };
		static readonly string[] sNameC = { "守", "鸣", "羽", "歌", "舞", "影", "刃", "灵" };
		public static string RandomName()
		{
			string tName;
			do tName = sNameA[rnd.Next(sNameA.Length)] + sNameB[rnd.Next(sNameB.Length)] + sNameC[rnd.Next(sNameC.Length)] + rnd.Next(100);
			while (ByName(tName) != null);
			return tName;
		}

		static J Fail(string _stat) { return new J { { "rs", "0" }, { "stat", _stat } }; }
		J Ok(params object[] _kv)
		{
			J tJ = new J { { "rs", "1" }, { "cub", Cub() } };
			for (int i = 0; i + 1 < _kv.Length; i += 2) tJ[(string)_kv[i]] = _kv[i + 1];
			return tJ;
		}

		#region ac
		public J Ac(string _ac, Q _q)
		{
			switch (_ac)
			{
				case "home":
					J tHome = Home();
					tHome["guidearea1"] = TaskArea(1);
					tHome["guidearea2"] = TaskArea(2);
					return tHome;
				case "guide":
					//第一场战斗的引导完成: 得引导第3步召唤用的未知召唤卷
					if (_q.S("a") == "401" && HasGuide(401)) bag[20001] = Count(bag, 20001) + 1;
					guides = string.Join(";", guides.Split(';').Where(_g => _g.Length > 0 && _g.Split(',')[0] != _q.S("a")));
					return new J { { "guide", Guide() }, { "build", Build() } };
				case "build": return new J { { "build", Build() } };
				case "map": return new J { { "map", Map() } };
				case "summon": return new J { { "summon", Summon() } };
				case "essence": return new J { { "essence", Essence() } };
				case "pub": return new J { { "pub", Pub() } };
				case "image": return new J { { "image", new J { { "cids", string.Join(",", kinds) } } } };
				case "convert": return new J { { "convert", Convert() }, { "cub", Cub() }, { "bag", Bag() } };
				case "petfuse": return new J { { "petfuse", new J { { "ts", Fuses() } } } };
				case "mail": return new J { { "mail", MailJson(_q.I("a")) } };
				case "pvp": return new J { { "pvp", Pvp() } };
				case "pvpsys": return new J { { "pvpsys", PvpSys() } };
				case "fdefence":
					Player tOther = Other(_q.S("fid"));
					return new J { { "fdefence", new J { { "defence", tOther == null ? "" : string.Join(",", tOther.pets.Where(_p => _p.defence > 0).Select(_p => _p.ki)) } } } };
				case "fhome":
					Player tHost = Other(_q.S("fid")) ?? this;
					return new J { { "fhome", new J { { "ts", tHost.pets.Where(_p => _p.defence > 0).Select(tHost.PetJson).ToList() }, { "build", tHost.Build() }, { "exp", "" } } } };
				case "friendlist": return new J { { "friendlist", FriendList() } };
				case "friendinvite": return new J { { "friendinvite", FriendInvite() } };
				case "friendadd": return new J { { "friendadd", FriendAdd() } };
				case "friendpet": return new J { { "friendpet", FriendPet() } };
				case "scroll": return new J { { "scroll", Scroll() } };
				case "running": return new J { { "running", Running(_q.I("a")) } };
				case "towertips": return new J { { "towertips", TowerTips() } };
				case "signin": return new J { { "signin", Signin() } };
				case "timing": return new J { { "timing", new J { { "rtime", TimingLeft } } } };
				case "levelup": return new J { { "levelup", LevelUpAward() } };
				case "payratio": return new J { { "payratio", PayRatio() } };
				case "task": return Tasks(0);
				case "daily": return Tasks(1);
				case "challenge": return Tasks(2);
				case "honor": return Tasks(3);
				case "tower": return new J { { "tower", Tower() } };
				case "stageaward": return new J { { "stageaward", StageAward() } };
				case "towerank": return new J { { "towerank", TowerRank() } };
				case "matchaward": return new J { { "matchaward", new J { { "p", 0 }, { "t", (int)(604800 - Now % 604800) }, { "ts", new List<J>() } } } };
				case "honorshop": return new J { { "honorshop", HonorShop() } };
				case "magicshop": return new J { { "magicshop", MagicShop() }, { "cub", Cub() } };
				case "plutus": return new J { { "plutus", Plutus() }, { "cub", Cub() } };
				case "online": return new J { { "online", Online() } };
				case "dayline": return new J { { "dayline", Dayline() } };
				case "activitynews": return new J { { "activitynews", ActivityNews() } };
				case "paycard": return new J { { "paycard", new J { { "fs", new List<J> { Card() } } } } };
				case "firstpaybag": return new J { { "firstpaybag", new J { { "f", mFirstBag ? 2 : paid > 0 ? 1 : 0 }, { "id", FIRST_BAG } } } };
				case "growth": return new J { { "growth", Growth() } };
				case "share": return new J { { "share", Share() } };
				case "saleact": return new J { { "saleact", SaleAct() } };
				case "dailypay": return new J { { "dailypay", DailyPay() } };
			}
			return new J { { "stat", "" } };
		}
		#endregion

		#region action
		public J Action(string _key, Q _q)
		{
			int tA = _q.I("a");
			switch (_key)
			{
				case "a1": return new J { { "n", RandomName() } };
				case "a2":
					string tName = _q.S("b").Trim();
					if (tName.Length == 0 || ByName(tName) != null) return Fail("名字已被使用");
					if (!PayGem(50)) return Fail("幻神石不足");
					name = tName;
					return Ok();
				case "h3":
					if (!kinds.Contains(tA)) return Fail("还没有这个式神");
					img = tA;
					return Ok();
				case "b1": Collect(true); return Ok("csb", Csb());
				case "b2": Collect(false); return Ok("csb", Csb());
				case "b3": return BuildUp(tA);
				case "b4":
					if (!PayGem(50)) return Fail("幻神石不足");
					slot += 5;
					return Ok("pet", Pets());
				case "h5": return ChapterAward();
				case "h8": return TaskAward(tA, _q.I("c"));
				case "d1":
					Pet tPet = FindPet(tA);
					if (tPet == null) return Fail("式神不存在");
					if (_q.I("c") == 1) foreach (Pet p in pets) p.leader = p == tPet ? 1 : 0;
					tPet.locked = _q.I("e");
					return Ok("pet", Pets());
				case "d2": return Sell(PetsOf(_q.S("a")));
				case "d3": return Wake(FindPet(tA));
				case "e1": return Strengthen(FindPet(tA), PetsOf(_q.S("b")));
				case "e2": return Evolve(FindPet(tA), PetsOf(_q.S("b")));
				case "r1": return Fuse(tA, PetsOf(_q.S("b")));
				case "r2": return Exchange(tA);
				case "r3": return Dissolve(PetsOf(_q.S("b")));
				case "r4": return RefreshConvert(tA);
				case "h1": return Compound(tA);
				case "c1": return SummonDraw(tA, _q.I("c") == 1 ? 10 : 1);
				case "h2": return PubDraw();
				case "f3": case "f4": return PreFight(tA, _q.I("c") > 0 && _key == "f3" ? _q.I("c") : 1, _q.S("b"), _q.S("fid"));
				case "f6": return Sweep(tA, Math.Max(1, _q.I("c")), _q.S("b"));
				case "f1": case "f2": return FightEnd(_q.I("r") == 1, tA, _q.S("d"), _q.S("drop"));
				case "g2": return PvpRefresh();
				case "g3": return new J { { "pvprank", PvpRank() } };
				case "f5": return new J { { "map", Map() } };
				case "g6":
					List<Pet> tDef = PetsOf(_q.S("a"));
					if (tDef.Count == 0) return Fail("请选择防守式神");
					foreach (Pet p in pets) { p.defence = tDef.Contains(p) ? 1 : 0; p.defenceSort = tDef.IndexOf(p) + 1; }
					return Ok("pet", Pets(), "stat", "防守阵容已保存");
				case "g7":
					Player tFoe = Other(_q.S("fid"));
					return new J { { "pvppet", new J { { "ts", tFoe == null ? new List<J>() : tFoe.pets.Where(_p => _p.defence > 0).Select(tFoe.PetJson).ToList() } } } };
				case "g8": case "g9": case "g10": return PvpStart(_key, _q);
				case "g1": case "g4": case "g5": return PvpEnd(_key, _q.I("r") == 1, _q);
				case "h4": return Chat(_q.I("c"), _q.S("b"));
				case "h6": return Cdkey(_q.S("b"));
				case "k4": case "k5": return MailTake(_key == "k4" ? tA : 0);
				case "o3": return TimingAward();
				case "o4": return LevelUpTake(tA);
				case "o8": return SignToday();
				case "l1": case "l2": case "l3": case "l4": case "l5": case "l6": case "l7": return FriendAction(_key, _q);
				case "p3": return Order(tA);
				case "p4": case "p6": return Paid(_q.S("p") + _q.S("b"));
				case "q1": return TowerTake(tA);
				case "k1": case "k2": case "k3": return TaskTake(_key[1] - '0', tA);
				case "q2": return StageTake(tA);
				case "i1": case "i2": case "i3": case "i4": return RuneAction(_key, tA, _q.I("b"));
				case "j1": case "j2": case "j3": return MagicAction(_key, tA);
				case "j4": case "j5": return ShopBuy(_key == "j4", tA);
				case "j6":
					if (mPowerDay != Now / 86400) { mPowerDay = Now / 86400; mPowerBuy = 0; }
					if (mPowerBuy >= Data.I(Vip, "powerNum")) return Fail("今天的购买次数已用完");
					if (!PayGem(50)) return Fail("幻神石不足");
					mPowerBuy++;
					P += 60;
					return Ok();
				case "o1": return PlutusTake();
				case "o2": return OnlineTake(tA);
				case "o5": return DaylineTake(tA);
				case "o10": case "o11": return GrowthAction(_key == "o10", tA);
				case "o12":
					if (paid <= 0 || mFirstBag) return Fail("还不能领取");
					mFirstBag = true;
					return Ok("firstpaybag", new J { { "f", 2 }, { "id", FIRST_BAG } }, "receive", GrantAll(FIRST_BAG));
				case "o14": case "o15": return SaleTake(_key == "o14", tA);
				case "o16": return ShareTake(tA);
				case "o17": return DailyPayTake(tA);
				case "o13": return VipBox(tA);
				case "n1": return Wish(tA);
			}
			return new J { { "stat", "" } };
		}
		#endregion

		int mPowerBuy;
		long mPowerDay;

		#region 建筑与主线
		J BuildUp(int _id)
		{
			var r = data.Row("DB", "config_build", "id", _id);
			if (r == null) return Fail("建筑不存在");
			int tLv = Count(builds, _id);
			if (tLv >= Data.I(r, "maxLv")) return Fail("已经是最高等级");
			if (_id != 1 && tLv >= Count(builds, 1)) return Fail("请先升级神殿");
			if (Data.I(r, "unlockLv") > lv) return Fail("等级不足");
			int tGold = Data.Ints(Data.S(r, "goldCost"), ';')[tLv - 1], tGem = Data.Ints(Data.S(r, "gemCost"), ';')[tLv - 1];
			if (s < tGold || g < tGem) return Fail("铜币或幻神石不足");
			s -= tGold;
			PayGem(tGem);
			if (_id == 5 || _id == 8) Collect(_id == 5);
			builds[_id] = tLv + 1;
			return Ok("build", Build());
		}

		int mChapter;
		//主线章节: 领取区块通关奖励 (掉落串 '#' 前的 "id{数量,类型")
		J ChapterAward()
		{
			List<int> tBlocks = BlockIds();
			if (mChapter >= tBlocks.Count) return Fail("没有可领取的奖励");
			var b = data.Row("DB", "config_block", "id", tBlocks[mChapter]);
			if (!progress.ContainsKey(tBlocks[mChapter]) || Data.Ints(Data.S(b, "levelsListNormal"), ';').Last() > progress[tBlocks[mChapter]]) return Fail("还没有完成");
			J tReceive = new J();
			foreach (string t in Data.S(b, "dropListNormal").Split('#')[0].Split(';'))
			{
				string[] tIdNum = t.Split(',')[0].Split('{');
				if (tIdNum.Length > 1) Grant(int.Parse(tIdNum[0]), int.Parse(tIdNum[1]), tReceive);
			}
			mChapter++;
			return Ok("receive", tReceive, "build", Build());
		}

		//符文任务 (1) 与召唤任务 (2): config_function 里 1001.. / 2001.. 的 "通关<关卡名>，领取..."
		readonly HashSet<int> mTaskDone = new HashSet<int>();
		string TaskArea(int _type)
		{
			foreach (var r in data.Rows("DB_Res", "SELECT * FROM config_function WHERE id>" + _type * 1000 + " AND id<" + (_type + 1) * 1000 + " ORDER BY id"))
			{
				int tId = Data.I(r, "id");
				if (mTaskDone.Contains(tId)) continue;
				return tId + "," + (TaskReached(r) ? 1 : 0);
			}
			return "0";
		}
		bool TaskReached(Dictionary<string, object> _task)
		{
			string tDesc = Data.S(_task, "desc");
			int tAt = tDesc.IndexOf("通关"), tEnd = tDesc.IndexOf('，');
			if (Data.I(_task, "unlockLv") > lv || tAt < 0 || tEnd < tAt) return false;
			var l = data.Rows("DB", "SELECT id FROM config_levels WHERE name='" + tDesc.Substring(tAt + 2, tEnd - tAt - 2).Replace("'", "") + "'");
			if (l.Count == 0) return false;
			int tDegree, tLevel = Data.I(l[0], "id"), tOwner = Owner(tLevel, out tDegree);
			return progress.ContainsKey(tOwner) && progress[tOwner] >= tLevel;
		}
		J TaskAward(int _type, int _id)
		{
			var r = data.Row("DB_Res", "config_function", "id", _id);
			if (r == null || mTaskDone.Contains(_id) || !TaskReached(r)) return Fail("还没有完成");
			mTaskDone.Add(_id);
			J tReceive = new J();
			if (_type == 1)
			{
				var tRunes = data.Rows("DB", "SELECT id FROM config_rune");
				Grant(Data.I(tRunes[rnd.Next(tRunes.Count)], "id"), 1, tReceive);
			}
			else Grant(Data.I(data.Rows("DB", "SELECT id FROM config_item WHERE kind=6 ORDER BY id")[0], "id"), 1, tReceive);
			return Ok("receive", tReceive, "guidearea1", TaskArea(1), "guidearea2", TaskArea(2));
		}
		#endregion

		#region 式神: 出售, 觉醒, 强化, 进化, 兑换与拆解, 精华
		J Sell(List<Pet> _list)
		{
			if (_list.Count == 0 || _list.Any(_p => _p.leader > 0 || _p.locked > 0 || _p.defence > 0)) return Fail("主角、上锁和上阵的式神不能出售");
			foreach (Pet p in _list)
			{
				s += Data.I(data.Base(p.ki), "sell");
				pets.Remove(p);
			}
			return Ok("pet", Pets());
		}

		//觉醒: 消耗 wakeneed1..5 的精华, 变成 wakekindId
		J Wake(Pet _p)
		{
			var b = _p == null ? null : data.Base(_p.ki);
			if (b == null || Data.I(b, "wakeable") != 1 || Data.I(b, "wakekindId") == 0) return Fail("不能觉醒");
			List<int[]> tNeed = new List<int[]>();
			for (int k = 1; k <= 5; k++)
			{
				string[] t = Data.S(b, "wakeneed" + k).Split(',');
				if (t.Length == 2) tNeed.Add(new[] { int.Parse(t[0]), int.Parse(t[1]) });
			}
			if (tNeed.Any(_n => Count(essence, _n[0]) < _n[1])) return Fail("勾玉不足");
			foreach (int[] n in tNeed) essence[n[0]] -= n[1];
			_p.ki = Data.I(b, "wakekindId");
			_p.wake++;
			kinds.Add(_p.ki);
			return Ok("pet", Pets());
		}

		static Dictionary<string, object> EvolveRow(int _star) { return data.Row("DB_Unit", "config_unit_evolve", "star", _star); }

		J Strengthen(Pet _p, List<Pet> _food)
		{
			_food.Remove(_p);
			if (_p == null || _food.Count == 0 || _food.Any(_f => _f.leader > 0 || _f.locked > 0 || _f.defence > 0)) return Fail("请选择可以吃掉的式神");
			int tCost = 0, tExp = 0, tPoint = 0;
			foreach (Pet f in _food)
			{
				var e = data.Row("DB_Unit", "config_eat_exp", "star", f.star);
				tExp += Data.I(e, "baseExp") + f.lv * Data.I(e, "addExp");
				tPoint += Data.I(EvolveRow(f.star), "eatAddPoint");
				tCost += Data.I(data.Row("DB_Res", "config_eat_cost", "star", _p.star), "star" + f.star);
			}
			string[] tPerLevel = Data.S(data.Row("DB", "config_build", "id", 6), "changeValue").Split(';');
			int tLv = Count(builds, 6);
			if (tLv > 0 && tLv <= tPerLevel.Length) tCost = tCost * (int)Data.F(data.Row("DB", "config_build_update_effect", "id", int.Parse(tPerLevel[tLv - 1])), "changeValue") / 100;
			if (!PayCoin(tCost)) return Fail("铜币不足");
			foreach (Pet f in _food) pets.Remove(f);
			AddPetExp(_p, tExp);
			Tick("d:strength");
			_p.spoint = Math.Min(_p.spoint + tPoint, Data.I(EvolveRow(_p.star), "needPoint"));
			return Ok("pet", Pets(), "receive", new J { { "pet", new List<J> { PetJson(_p) } } });
		}

		//进化: 同星级材料 (数量=星级) 或 进化点数已满; 消耗进化丹与铜币, 星级+1
		J Evolve(Pet _p, List<Pet> _mats)
		{
			_mats.Remove(_p);
			var e = _p == null ? null : EvolveRow(_p.star);
			if (e == null || Data.I(e, "needPoint") == 0) return Fail("不能进化");
			if (_mats.Count > 0 ? _mats.Count != _p.star || _mats.Any(_m => _m.star != _p.star || _m.leader > 0 || _m.locked > 0 || _m.defence > 0) : _p.spoint < Data.I(e, "needPoint"))
				return Fail("进化材料不足");
			int[] tItems = Data.S(e, "needItemNum").Split(';').Select(_t => _t.Split(',')).Where(_t => _t.Length == 2).Select(_t => int.Parse(_t[1])).ToArray();
			int tGold = Data.Ints(Data.S(data.Row("DB_Res", "config_petMoney", "id", 1), "value"), ',')[Math.Min(_p.star, 6) - 1];
			if (Count(bag, 50001) < tItems[0] || Count(bag, 50002) < tItems[1] || s < tGold) return Fail("进化丹或铜币不足");
			PayItem(50001, tItems[0]);
			PayItem(50002, tItems[1]);
			s -= tGold;
			foreach (Pet m in _mats) pets.Remove(m);
			_p.star++;
			_p.spoint = 0;
			return Ok("pet", Pets(), "receive", new J { { "pet", new List<J> { PetJson(_p) } } });
		}

		//御神坛: 记忆石 40005 兑换, 每天3次免费刷新
		List<J> mConvert;
		int mConvertCd;
		long mConvertDay;
		J Convert()
		{
			if (mConvert == null || mConvertDay != Now / 86400) { mConvertDay = Now / 86400; mConvertCd = Data.I(Vip, "yushentanUpdateNum"); RollConvert(); }
			return new J { { "cd", mConvertCd }, { "fgold", 20 }, { "fnum", 1 }, { "time", (int)(86400 - Now % 86400) }, { "ts", mConvert } };
		}
		void RollConvert()
		{
			mConvert = new List<J>();
			List<int> tKinds = SummonPool(3, 5, 0);
			for (int k = 0; k < 6; k++)
			{
				int tKind = tKinds[rnd.Next(tKinds.Count)], tStar = Data.I(data.Base(tKind), "star");
				mConvert.Add(new J { { "id", k + 1 }, { "kind", 2 }, { "iid", tKind }, { "gnum", 1 }, { "nnum", new[] { 0, 0, 0, 100, 400, 1200 }[tStar] }, { "flag", 0 } });
			}
		}
		J Exchange(int _id)
		{
			Convert();
			J c = mConvert.FirstOrDefault(_c => (int)_c["id"] == _id);
			if (c == null || (int)c["flag"] == 1) return Fail("已经兑换过了");
			if ((int)c["kind"] == 2 && pets.Count + (int)c["gnum"] > slot) return Fail("式神栏位已满");
			if (!PayItem(40005, (int)c["nnum"])) return Fail("记忆石不足");
			c["flag"] = 1;
			J tReceive = new J();
			Grant((int)c["iid"], (int)c["gnum"], tReceive);
			return Ok("receive", tReceive, "convert", Convert(), "bag", Bag());
		}
		J RefreshConvert(int _way)
		{
			Convert();
			if (mConvertCd <= 0) return Fail("今天的刷新次数已用完");
			if (_way == 1 ? !PayGem(20) : !PayItem(40011, 1)) return Fail(_way == 1 ? "幻神石不足" : "记忆之石不足");
			mConvertCd--;
			RollConvert();
			return Ok("convert", Convert(), "bag", Bag());
		}
		//拆解: 3星以上式神变成记忆石, 按星级花费铜币
		J Dissolve(List<Pet> _list)
		{
			if (_list.Count == 0 || _list.Any(_p => _p.leader > 0 || _p.locked > 0 || _p.defence > 0 || Data.I(data.Base(_p.ki), "star") < 3)) return Fail("只能拆解3星以上, 未上阵未上锁的式神");
			int tGold = _list.Sum(_p => new[] { 0, 0, 0, 5000, 10000, 25000, 50000, 100000 }[Math.Min(_p.star, 7)]);
			if (!PayCoin(tGold)) return Fail("铜币不足");
			//同 UWinPetResolve.ResolveNum: 胎生星级的基础值, 加上每次升星的消耗, 觉醒的再加50
			int[] tBase = { 0, 0, 20, 50, 200, 600, 0 };
			int[][] tUp = { new int[0], new int[0], new int[0], new[] { 30, 100, 375, 1575 }, new[] { 100, 375, 1575 }, new[] { 500, 2100 }, new[] { 1800 }, new int[0] };
			int tStones = _list.Sum(_p =>
			{
				var b = data.Base(_p.ki);
				int tStar = Data.I(b, "star");
				return tBase[tStar - 1] + tUp[tStar].Take(_p.star - tStar).Sum() + (Data.I(b, "wakeFromId") != 0 ? 50 : 0);
			});
			foreach (Pet p in _list) pets.Remove(p);
			bag[40005] = Count(bag, 40005) + tStones;
			return Ok("pet", Pets(), "bag", Bag(), "stat", "获得" + Data.S(data.Item(40005), "name") + " x" + tStones);
		}

		//精华合成: compCnt 个本级合成1个 toId, 花费 compMny 铜币
		J Compound(int _to)
		{
			var r = data.Rows("DB", "SELECT * FROM config_essence WHERE toId=" + _to);
			if (r.Count == 0) return Fail("不能合成");
			int tFrom = Data.I(r[0], "id"), tCnt = Data.I(r[0], "compCnt");
			if (Count(essence, tFrom) < tCnt) return Fail("勾玉不足");
			if (!PayCoin(Data.I(r[0], "compMny"))) return Fail("铜币不足");
			essence[tFrom] -= tCnt;
			essence[_to] = Count(essence, _to) + 1;
			return Ok("essence", Essence());
		}

		//融合配方: 每个3星以上可召唤的式神, 由同属性、星级更低的各式神练到满级融合, 费用为召唤费用×10
		static List<J> Fuses()
		{
			return SummonPool(3, 7, 0).Select(_k =>
			{
				var b = data.Base(_k);
				var tNeed = SummonPool(1, Data.I(b, "star") - 1, Data.I(b, "element")).Select(_m => _m + "," + PetMaxLv(new Pet { star = Data.I(data.Base(_m), "star") }));
				return new J { { "i", _k }, { "ki", _k }, { "need", string.Join(";", tNeed) }, { "g", Data.I(b, "summonCost") * 10 } };
			}).Where(_f => (string)_f["need"] != "").ToList();
		}
		J Fuse(int _id, List<Pet> _mats)
		{
			J f = Fuses().FirstOrDefault(_f => (int)_f["i"] == _id);
			if (f == null) return Fail("配方不存在");
			List<Pet> tLeft = _mats.Where(_p => _p.leader == 0 && _p.locked == 0 && _p.defence == 0).ToList();
			string[] tNeed = ((string)f["need"]).Split(';');
			foreach (string n in tNeed)
			{
				List<int> k = Data.Ints(n, ',');
				if (!tLeft.Remove(tLeft.FirstOrDefault(_p => _p.ki == k[0] && _p.lv >= k[1]))) return Fail("融合条件式神不满足");
			}
			if (tLeft.Count > 0) return Fail("融合条件式神不满足");
			if (!PayCoin((int)f["g"])) return Fail("铜币不足");
			foreach (Pet p in _mats) pets.Remove(p);
			AddPet(_id);
			return Ok("pet", Pets());
		}
		#endregion

		#region 召唤与酒馆
		long mFreeAt;
		static readonly int[] sScrollElement = { 0, 0, 1, 2, 3, 4, 5, -1 };
		public J Summon()
		{
			List<J> tScroll = new List<J>();
			foreach (var r in data.Rows("DB", "SELECT * FROM config_item WHERE kind=6 ORDER BY id"))
			{
				int tId = Data.I(r, "id");
				tScroll.Add(new J { { "id", tId }, { "count", Count(bag, tId) }, { "cost", (float)Data.I(r, "sellPrice") }, { "num", tId }, { "lv", tId == 20001 ? "1,3" : "3,5" } });
			}
			return new J { { "costgold", 300 }, { "costfrd", 200 }, { "lvgold", "3,5" }, { "lvfrd", "1,3" }, { "scroll", tScroll }, { "timejesu", (int)Math.Max(0, mFreeAt - Now) } };
		}

		//召唤: 1 宝石, 2 友情点, 11 免费 (救世主之证: 3~5星, 22小时一次), 20001.. 召唤卷; 十连打九折
		J SummonDraw(int _type, int _times)
		{
			int tMin = 3, tMax = 5, tElement = 0;
			if (pets.Count + _times > slot) return Fail("式神栏位已满");
			if (_type == 1) { if (!PayGem(_times == 1 ? 300 : 300 * _times * 9 / 10)) return Fail("幻神石不足"); }
			else if (_type == 2) { tMin = 1; tMax = 3; if (frd < (_times == 1 ? 200 : 200 * _times * 9 / 10)) return Fail("友情点不足"); frd -= _times == 1 ? 200 : 200 * _times * 9 / 10; }
			else if (_type == 11) { _times = 1; if (mFreeAt > Now) return Fail("免费召唤还在冷却"); mFreeAt = Now + 22 * 3600; }
			else
			{
				var r = data.Item(_type);
				if (r == null || Data.I(r, "kind") != 6) return Fail("召唤方式不存在");
				int tCost = _times == 1 ? Data.I(r, "sellPrice") : Data.I(r, "sellPrice") * _times * 9 / 10;
				if (Count(bag, _type) < _times || s < tCost) return Fail("召唤卷或铜币不足");
				PayItem(_type, _times);
				s -= tCost;
				if (_type == 20001) { tMin = 1; tMax = 3; }
				tElement = sScrollElement[Math.Min(_type - 20001, 7)];
			}
			J tReceive = new J();
			for (int k = 0; k < _times; k++)
			{
				List<int> tPool = tElement >= 0 ? SummonPool(tMin, tMax, tElement) : SummonPool(tMin, tMax, 4).Concat(SummonPool(tMin, tMax, 5)).ToList();
				if (tPool.Count == 0) tPool = SummonPool(1, 7, 0);
				//高星更稀有: 每高一星概率减半
				int tKind = tPool.OrderBy(_k => rnd.NextDouble() * Math.Pow(2, Data.I(data.Base(_k), "star"))).First();
				if (Data.I(data.Base(tKind), "star") >= 5) sRunning.Add(name + " 召唤出了5星式神 " + Data.S(data.Base(tKind), "name") + "！");
				Grant(tKind, 1, tReceive);
			}
			return Ok("summon", Summon(), "receive", tReceive);
		}

		int mPubNum, mPubWin;
		long mPubDay;
		public List<int> pubIds;   //今天转盘的格子 (客户端转盘12格): config_pub 里每天随机选12个
		int PubFree()
		{
			if (mPubDay == Now / 86400) return mPubNum;
			mPubDay = Now / 86400;
			mPubNum = Data.I(Vip, "pubNum");
			pubIds = data.Rows("DB", "SELECT id FROM config_pub").Select(_r => Data.I(_r, "id")).OrderBy(_i => rnd.Next()).Take(12).OrderBy(_i => _i).ToList();
			return mPubNum;
		}
		public J Pub()
		{
			int tNum = PubFree();
			return new J { { "i", mPubWin }, { "cd", (int)(86400 - Now % 86400) }, { "g", 50 }, { "num", tNum }, { "ts", pubIds.Select(_i => new J { { "i", _i } }).ToList() } };
		}
		//许愿: 转盘随机一格, 按格子的名字找道具, "符文"/"式神"另发
		J PubDraw()
		{
			if (PubFree() > 0) mPubNum--;
			else if (!PayGem(50)) return Fail("幻神石不足");
			var r = data.Row("DB", "config_pub", "id", pubIds[rnd.Next(pubIds.Count)]);
			mPubWin = Data.I(r, "id");
			J tReceive = new J();
			string tName = Data.S(r, "name");
			int tNum = Math.Max(1, Data.I(r, "cntStr"));
			if (tName == "符文")
			{
				var tRunes = data.Rows("DB", "SELECT id FROM config_rune");
				Grant(Data.I(tRunes[rnd.Next(tRunes.Count)], "id"), tNum, tReceive);
			}
			else if (tName == "式神")
			{
				List<int> tPool = SummonPool(1, 3, 0);
				Grant(tPool[rnd.Next(tPool.Count)], tNum, tReceive);
			}
			else
			{
				var tItem = data.Rows("DB", "SELECT id FROM config_item WHERE name='" + tName.Replace("'", "") + "'");
				if (tItem.Count > 0) Grant(Data.I(tItem[0], "id"), tNum, tReceive);
			}
			return Ok("pub", Pub(), "receive", tReceive);
		}
		#endregion

		#region 战斗: f3/f4 开战, f1/f2 结果, f6 扫荡
		int mFightLevel, mFightTimes;
		//_fid: 助战的玩家, 陌生人 (friendpet 的 flag 0) 的给15友情点, 好友的给10
		J PreFight(int _level, int _times, string _units, string _fid)
		{
			var l = data.Level(_level);
			if (l == null || !Unlocked(_level)) return Fail("关卡还没有开启");
			if (PetsOf(_units).Count == 0) return Fail("请选择出战的式神");
			if (Tries(_level) == 0) return Fail("今天的挑战次数已用完");
			int tPower = Data.I(l, "power") * _times;
			if (P < tPower) return Fail("体力不足");
			P -= tPower;
			if (Other(_fid) != null) frd += friends.Contains(_fid) ? 10 : 15;
			mFightLevel = _level;
			mFightTimes = _times;
			return Ok("mcid", FixedAward(l, _times), "overnum", _level + "," + Tries(_level));
		}

		//关卡固定奖励 "id,数量,类型" -> "id,数量"
		static string FixedAward(Dictionary<string, object> _level, int _times)
		{
			return string.Join(";", Data.S(_level, "item").Split(';').Select(_t => _t.Split(',')).Where(_t => _t.Length >= 2).Select(_t => _t[0] + "," + int.Parse(_t[1]) * _times));
		}

		//怪物身上可能掉的东西
		static HashSet<int> Drops(Dictionary<string, object> _level)
		{
			HashSet<int> tIds = new HashSet<int>();
			foreach (int tTeam in Data.Ints(Data.S(_level, "monster"), ';'))
				foreach (int tUnit in Data.Ints(Data.S(data.Row("DB_Unit", "config_team", "id", tTeam), "monsIdList"), ';'))
				{
					var u = data.Row("DB_Unit", "config_unit", "id", tUnit);
					foreach (int d in Data.Ints(Data.S(u, "dropIdList") + ";" + Data.S(u, "dropIdList2"), ';')) tIds.Add(d);
				}
			return tIds;
		}

		//出战式神按人数分经验: awardExp × 倍数 × 人数系数 / 没满级的人数 (同 UFightResult)
		List<J> TeamExp(List<Pet> _team, int _exp, int _teamMax)
		{
			List<Pet> tGain = _team.Where(_p => _p.lv < PetMaxLv(_p)).ToList();
			float[] tPrec = { 1f, 0.9f, 0.8f, 0.7f, 0.6f, 0f };
			if (tGain.Count > 0) foreach (Pet p in tGain) AddPetExp(p, (int)(_exp * tPrec[Math.Max(0, Math.Min(5, _teamMax - tGain.Count))] / tGain.Count));
			return _team.Select(PetJson).ToList();
		}

		J FightEnd(bool _win, int _level, string _units, string _drop)
		{
			var l = data.Level(_level);
			if (l == null || _level != mFightLevel) return Fail("没有这场战斗");
			mFightLevel = 0;
			if (!_win) return new J { { "cub", Cub() } };
			UseTry(_level);
			Clear(_level);
			Tick("d:fight");
			J tReceive = GrantAll(FixedAward(l, 1), mFightTimes);
			HashSet<int> tAllowed = Drops(l);
			foreach (string t in _drop.Split(';'))
			{
				string[] tPart = t.Split(',');
				int tId, tNum;
				if (tPart.Length == 2 && int.TryParse(tPart[0], out tId) && int.TryParse(tPart[1], out tNum) && tAllowed.Contains(tId)) Grant(tId, tNum, tReceive);
			}
			GuideDrop(tReceive);
			List<J> tNew = tReceive.ContainsKey("pet") ? (List<J>)tReceive["pet"] : new List<J>();
			tReceive["pet"] = TeamExp(PetsOf(_units), Data.I(l, "awardExp") * mFightTimes, Data.I(l, "teamMax")).Concat(tNew).ToList();
			int tLv = AddExp(Data.I(l, "awardExp") * mFightTimes);
			J tAnswer = Ok("receive", tReceive, "map", Map(), "rate", 1.0, "overnum", _level + "," + Tries(_level), "guidearea1", TaskArea(1), "guidearea2", TaskArea(2));
			if (tLv > 0) tAnswer["lv"] = tLv;
			return tAnswer;
		}

		//扫荡: 已通关的关卡, 每次扣体力, 得固定奖励和经验
		J Sweep(int _level, int _times, string _units)
		{
			var l = data.Level(_level);
			int tDegree, tOwner = l == null ? 0 : Owner(_level, out tDegree);
			if (tOwner == 0 || !progress.ContainsKey(tOwner) || progress[tOwner] < _level) return Fail("通关后才能扫荡");
			if (Tries(_level) == 0) return Fail("今天的挑战次数已用完");
			if (P < Data.I(l, "power") * _times) return Fail("体力不足");
			P -= Data.I(l, "power") * _times;
			UseTry(_level);
			List<J> tClean = new List<J>();
			J tReceive = new J();
			for (int k = 0; k < _times; k++)
			{
				J tOne = GrantAll(FixedAward(l, 1));
				tClean.Add(new J { { "coid", k + 1 }, { "receive", tOne } });
				//receive 合计各次所得给结算界面显示 (式神与御守由客户端从 cleanout 里取)
				foreach (var t in tOne) if (t.Value is int) Add(tReceive, t.Key, (int)t.Value); else if (t.Key != "pet" && t.Key != "rune") List(tReceive, t.Key).AddRange((List<J>)t.Value);
			}
			tReceive["pet"] = TeamExp(PetsOf(_units), Data.I(l, "awardExp") * _times, Data.I(l, "teamMax"));
			int tLv = AddExp(Data.I(l, "awardExp") * _times);
			J tAnswer = Ok("receive", tReceive, "cleanout", new J { { "ts", tClean } }, "bag", Bag(), "overnum", _level + "," + Tries(_level));
			if (tLv > 0) tAnswer["lv"] = tLv;
			return tAnswer;
		}
		#endregion

		#region 竞技场
		int mPvpPoint = 1000, mStreak;
		List<string> mFoes = new List<string>();
		readonly List<J> mRecord = new List<J>();
		string mPvpFoe;
		//本轮已击败的对手; 免费刷新后 10 分钟内再刷新要花幻神石
		readonly HashSet<string> mBeaten = new HashSet<string>();
		long mRfAt;
		int WinHonor() { return 10 + Math.Min(mStreak + 1, 10) * 2; }

		J PvpUser()
		{
			if (mFoes.Count == 0) mFoes = all.Keys.Where(_u => _u != uid).OrderBy(_u => rnd.Next()).Take(5).ToList();
			//power: 一战所需的竞技券, atk: 0 为本轮已胜
			List<J> tTs = mFoes.Where(all.ContainsKey).Select(_u => all[_u]).Select(f => new J {
				{ "id", f.uid }, { "name", f.name }, { "lv", f.lv }, { "point", f.mPvpPoint }, { "headid", f.img }, { "honor", WinHonor() }, { "power", 1 }, { "atk", mBeaten.Contains(f.uid) ? 0 : 1 },
			}).ToList();
			return new J { { "cnt", mStreak }, { "bufftime", 0 }, { "rftime", Math.Max(0, mRfAt - Now) }, { "rfgold", 10 }, { "ts", tTs } };
		}
		J PvpRank()
		{
			int k = 0;
			return new J { { "ts", all.Values.OrderByDescending(_p => _p.mPvpPoint).Take(50).Select(p => new J {
				{ "id", p.uid }, { "name", p.name }, { "lv", p.lv }, { "point", p.mPvpPoint }, { "rank", ++k }, { "ranking", k }, { "headid", p.img } }).ToList() } };
		}
		int Rank() { return all.Values.Count(_p => _p.mPvpPoint > mPvpPoint) + 1; }
		//段位 (1 青铜 .. 14 神话): 积分达到的最高一档周奖励, config_pvp_weekly_award 的 id 为 15 - 段位
		int Tier() { return 15 - Data.I(data.Rows("DB", "SELECT id, point FROM config_pvp_weekly_award ORDER BY id").First(_r => Data.I(_r, "point") <= mPvpPoint), "id"); }
		J PvpSys() { return new J { { "ts", data.Rows("DB", "SELECT * FROM config_pvp ORDER BY id").Where(_r => Data.I(_r, "unlockedLv") <= lv).Select(_r => new J { { "id", Data.I(_r, "bossId") }, { "pid", Data.Ints(Data.S(_r, "teamList"), ';')[0] }, { "time", 0 } }).ToList() } }; }
		J Pvp()
		{
			return new J {
				{ "star", Tier() }, { "point", mPvpPoint }, { "rank", Rank() }, { "ranktime", (int)(604800 - Now % 604800) }, { "acost", 1 }, { "bcost", 1 }, { "cd", 0 },
				{ "pvprank", PvpRank() }, { "pvpuser", PvpUser() }, { "pvpsys", PvpSys() }, { "pvprecord", new J { { "ts", mRecord } } },
			};
		}
		J PvpRefresh()
		{
			if (mRfAt > Now && !PayGem(10)) return Fail("幻神石不足");
			if (mRfAt <= Now) mRfAt = Now + 600;
			mFoes.Clear();
			mBeaten.Clear();
			return Ok("pvpuser", PvpUser());
		}
		//g8 打NPC (消耗关卡的 consumpPVP 张竞技券), g9/g10 打玩家与复仇 (消耗1张)
		J PvpStart(string _key, Q _q)
		{
			if (_key == "g8")
			{
				var r = data.Rows("DB", "SELECT * FROM config_pvp WHERE bossId=" + _q.I("a"));
				var l = data.Level(_q.I("c"));
				if (r.Count == 0 || l == null || Data.I(r[0], "unlockedLv") > lv) return Fail("对手还没有开启");
				if (PP < Data.I(l, "consumpPVP")) return Fail("挑战券不足");
				PP -= Data.I(l, "consumpPVP");
				mFightLevel = _q.I("c");
				mFightTimes = 1;
				return Ok();
			}
			if (Other(_q.S("fid")) == null) return Fail("对手不存在");
			if (_key == "g10" && !mRecord.Any(_r => (int)_r["rid"] == _q.I("a") && (int)_r["rev"] == -1)) return Fail("已经复仇过了");
			if (PP < 1) return Fail("挑战券不足");
			PP -= 1;
			mPvpFoe = _q.S("fid");
			return Ok();
		}
		J PvpEnd(string _key, bool _win, Q _q)
		{
			if (_key == "g1")
			{
				var l = data.Level(_q.I("c"));
				var r = data.Rows("DB", "SELECT * FROM config_pvp WHERE bossId=" + _q.I("a"));
				if (l == null || r.Count == 0 || _q.I("c") != mFightLevel) return Fail("没有这场战斗");
				mFightLevel = 0;
				if (!_win) return new J { { "cub", Cub() } };
				J tReceive = GrantAll(FixedAward(l, 1));
				Grant(2001, Data.I(r[0], "awardGem"), tReceive);
				Grant(2006, Data.I(r[0], "awardHonor"), tReceive);
				tReceive["pet"] = TeamExp(PetsOf(_q.S("b")), Data.I(l, "awardExp"), Data.I(l, "teamMax"));
				int tLv = AddExp(Data.I(r[0], "awardExp"));
				J tAnswer = Ok("receive", tReceive);
				if (tLv > 0) tAnswer["lv"] = tLv;
				return tAnswer;
			}
			Player f = Other(mPvpFoe);
			mPvpFoe = null;
			if (f == null) return Fail("没有这场战斗");
			int tPoint = _win ? 20 : -10;
			mPvpPoint = Math.Max(0, mPvpPoint + tPoint);
			f.mPvpPoint = Math.Max(0, f.mPvpPoint - tPoint / 2);
			if (_win && _key == "g4") mBeaten.Add(f.uid);
			//复仇: 自己的战斗记录那一条记下复仇的胜负
			J tRev = _key == "g5" ? mRecord.FirstOrDefault(_r => (int)_r["rid"] == _q.I("c") && (string)_r["id"] == f.uid) : null;
			if (tRev != null) tRev["rev"] = _win ? 1 : 0;
			int tHonor = WinHonor();
			mStreak = _win ? Math.Min(mStreak + 1, 10) : 0;
			Tick("d:pvp");
			if (_win) Tick("pvpwin");
			if (mStreak > Counted("streak")) Tick("streak", mStreak - Counted("streak"));
			f.mRecord.Insert(0, new J { { "rid", f.mRecord.Count + 1 }, { "id", uid }, { "name", name }, { "lv", lv }, { "def", _win ? 0 : 1 }, { "rev", _win ? -1 : 2 }, { "time", DateTime.Now.ToString("MM-dd HH:mm") }, { "headid", img }, { "honor", f.WinHonor() }, { "power", 1 } });
			J tRec = new J();
			if (_win) Grant(2006, tHonor, tRec);
			tRec["pet"] = new List<J>();
			return Ok("receive", tRec);
		}
		#endregion

		#region 好友与聊天
		J FriendTs(Player _p, int _flag) { return new J { { "id", _p.uid }, { "name", _p.name }, { "lv", _p.lv }, { "headid", _p.img }, { "ltime", "" }, { "flag", _flag }, { "ranking", _p.Rank() }, { "point", _p.mPvpPoint }, { "star", _p.mStreak } }; }
		//flag 1: 今天还能送友情点
		J FriendList() { return new J { { "maxfri", 30 }, { "ts", friends.Where(all.ContainsKey).Select(_u => FriendTs(all[_u], mGiven.Contains(_u + "@" + Now / 86400) ? 0 : 1)).ToList() } }; }
		J FriendInvite() { return new J { { "invi", invites.Count }, { "ts", invites.Where(all.ContainsKey).Select(_u => FriendTs(all[_u], 2)).ToList() } }; }
		J FriendAdd()
		{
			//ts: 已发出的申请, fs: 推荐的玩家
			List<J> tTs = all.Values.Where(_p => _p.invites.Contains(uid)).Select(_p => FriendTs(_p, 2)).ToList();
			List<J> tFs = all.Values.Where(_p => _p != this && !friends.Contains(_p.uid) && !_p.invites.Contains(uid)).OrderBy(_p => rnd.Next()).Take(8).Select(_p => FriendTs(_p, 1)).ToList();
			return new J { { "ts", tTs }, { "fs", tFs } };
		}
		List<J> FriendPet()
		{
			return all.Values.Where(_p => _p != this).OrderBy(_p => friends.Contains(_p.uid) ? 0 : 1).Take(10).Select(f => new J {
				{ "uid", f.uid }, { "name", f.name }, { "flag", friends.Contains(f.uid) ? 1 : 0 }, { "fs", f.PetJson(f.pets.FirstOrDefault(_p => _p.leader > 0) ?? f.pets[0]) } }).ToList();
		}
		//l1 申请, l2 接受, l3 拒绝 (b=uid或all), l4 删除, l5 撤回申请 (fid) 并换一批推荐, l6 送友情点, l7 按名字找
		J FriendAction(string _key, Q _q)
		{
			Player f = Other(_q.S("fid"));
			switch (_key)
			{
				case "l1":
					if (f == null || friends.Contains(f.uid)) return Fail("不能添加这个玩家");
					if (!f.invites.Contains(uid)) f.invites.Add(uid);
					return Ok("friendadd", FriendAdd(), "stat", "申请已发送");
				case "l2":
					if (f == null || !invites.Contains(f.uid)) return Fail("申请不存在");
					if (friends.Count >= 30) return Fail("好友已满");
					invites.Remove(f.uid);
					friends.Add(f.uid);
					if (!f.friends.Contains(uid)) f.friends.Add(uid);
					return Ok("friendinvite", FriendInvite(), "stat", "已添加好友");
				case "l3":
					if (_q.S("b") == "all") invites.Clear(); else invites.Remove(_q.S("b"));
					return Ok("friendinvite", FriendInvite());
				case "l4":
					if (f == null || !friends.Remove(f.uid)) return Fail("好友不存在");
					f.friends.Remove(uid);
					return Ok("friendlist", FriendList());
				case "l5":
					if (f != null) f.invites.Remove(uid);
					return Ok("friendadd", FriendAdd());
				case "l6":
					if (f == null || !friends.Contains(f.uid)) return Fail("好友不存在");
					if (mGiven.Contains(f.uid + "@" + Now / 86400)) return new J { { "friendlist", FriendList() }, { "stat", "今天已经送过了" } };
					mGiven.Add(f.uid + "@" + Now / 86400);
					f.frd += 10;
					frd += 10;
					f.SendMail(name + "送给你10点友情点", img);
					return new J { { "friendlist", FriendList() }, { "cub", Cub() } };
				case "l7":
					Player tFound = ByName(_q.S("b"));
					//rs 为空: 没找到
					return new J { { "rs", tFound == null || tFound == this ? "" : tFound.uid } };
			}
			return Fail("");
		}
		readonly HashSet<string> mGiven = new HashSet<string>();

		//聊天, 最新的在前; 系统公告放在 cs
		J Scroll()
		{
			return new J { { "ts", Enumerable.Reverse(sChat).Take(30).ToList() }, { "cs", sRunning.Select(_c => new J { { "c", _c } }).ToList() } };
		}
		J Chat(int _tag, string _text)
		{
			if (_text.Trim().Length == 0) return Fail("不能发送空消息");
			Pet tLeader = pets.FirstOrDefault(_p => _p.leader > 0) ?? pets[0];
			sChat.Add(new J { { "i", ++sChatId }, { "t", _tag }, { "c", _text }, { "u", uid }, { "n", name }, { "l", lv }, { "m", img }, { "e", exp + "/" + NeedExp(lv) },
				{ "mystar", tLeader.star }, { "leader", tLeader.ki }, { "lstar", tLeader.star }, { "wake", tLeader.wake }, { "chg", 0 } });
			if (sChat.Count > 100) sChat.RemoveAt(0);
			return Ok("scroll", Scroll());
		}
		//跑马灯: 比 _gid 新的系统公告
		J Running(int _gid)
		{
			List<J> tNew = sRunning.Skip(Math.Max(0, Math.Min(_gid, sRunning.Count))).Select(_c => new J { { "c", _c } }).ToList();
			return new J { { "gid", sRunning.Count }, { "sid", 0 }, { "gs", tNew }, { "ss", new List<J>() } };
		}
		#endregion

		#region 邮件
		//_idNum: 附件 "id, 数量, id, 数量..."; 没有附件的是好友的信
		public void SendMail(string _title, int _headid, params int[] _idNum)
		{
			Mail m = new Mail { id = sNextId++, title = _title, headid = _headid, day = DateTime.Now.ToString("yyyy-MM-dd") };
			for (int i = 0; i + 1 < _idNum.Length; i += 2) m.items.Add(new[] { _idNum[i], _idNum[i + 1] });
			if (m.items.Count > 0) { m.num = m.items[0][1]; m.cid = m.items[0][0] >= 100000 ? m.items[0][0] : 0; }
			mails.Add(m);
		}
		//a=1 好友的信, 2 附带奖励的信
		J MailJson(int _type)
		{
			List<Mail> tList = mails.Where(_m => (_m.items.Count > 0) == (_type != 1)).ToList();
			J tMail = new J { { "fn", invites.Count }, { "gn", mails.Count(_m => _m.items.Count > 0) },
				{ "ts", tList.Select(_m => new J { { "id", _m.id }, { "flag", _m.flag }, { "title", _m.title }, { "num", _m.num }, { "day", _m.day }, { "cid", _m.cid }, { "headid", _m.headid } }).ToList() } };
			//好友的信看过即为已读
			if (_type == 1) foreach (Mail m in tList) m.flag = 0;
			return tMail;
		}
		J MailTake(int _id)
		{
			List<Mail> tList = mails.Where(_m => _m.items.Count > 0 && (_id == 0 || _m.id == _id)).ToList();
			if (tList.Count == 0) return Fail("没有可领取的附件");
			J tReceive = new J();
			foreach (Mail m in tList)
			{
				foreach (int[] t in m.items) Grant(t[0], t[1], tReceive);
				mails.Remove(m);
			}
			return Ok("receive", tReceive, "mail", MailJson(2));
		}
		#endregion

		#region 活动: 签到, 神秘召唤, 等级奖励, 兑换码
		int mSignDays;
		long mSignDay = -1;
		bool SignedToday { get { return mSignDay == Now / 86400; } }
		//每月签到奖励: 单日铜币, 双日幻神石, 每7天一个召唤卷
		static string[] SignAward(int _day) { return _day % 7 == 0 ? new[] { "8", "20001,1" } : _day % 2 == 0 ? new[] { "5", "20" } : new[] { "6", (1000 * _day).ToString() }; }
		public J Signin()
		{
			DateTime tNow = DateTime.Now;
			if (mSignMonth != tNow.Month) { mSignMonth = tNow.Month; mSignDays = 0; }
			List<J> tTs = new List<J>();
			for (int d = 1; d <= DateTime.DaysInMonth(tNow.Year, tNow.Month); d++)
			{
				string[] tAward = SignAward(d);
				tTs.Add(new J { { "i", d.ToString() }, { "t", tAward[0] }, { "c", tAward[1] }, { "f", d <= mSignDays ? "1" : "0" } });
			}
			return new J { { "e", DateTime.DaysInMonth(tNow.Year, tNow.Month) - tNow.Day + 1 }, { "m", tNow.Month }, { "flag", SignedToday ? 1 : 0 }, { "ts", tTs } };
		}
		int mSignMonth;
		J SignToday()
		{
			Signin();
			if (SignedToday) return Fail("今天已经签到过了");
			mSignDay = Now / 86400;
			mSignDays++;
			string[] tAward = SignAward(mSignDays);
			J tReceive = tAward[1].Contains(",") ? GrantAll(tAward[1]) : GrantAll((tAward[0] == "5" ? 2001 : 2002) + "," + tAward[1]);
			return Ok("signin", Signin(), "receive", tReceive);
		}

		//神秘召唤: 上次领取 (新角色从创建时算起) 一小时后可领一个神秘召唤卷
		public long timingTaken = Now;
		int TimingLeft { get { return Math.Max(0, (int)(timingTaken + 3600 - Now)); } }
		J TimingAward()
		{
			if (TimingLeft > 0) return Fail("时间还没到");
			timingTaken = Now;
			return Ok("timing", new J { { "rtime", TimingLeft } }, "receive", GrantAll("20002,1"));
		}

		//等级奖励: 每5级一档, 奖励幻神石
		readonly HashSet<int> mLvTaken = new HashSet<int>();
		J LevelUpAward()
		{
			List<J> tTs = new List<J>();
			for (int l = 5; l <= 40; l += 5) tTs.Add(new J { { "l", l }, { "i", l / 5 }, { "f", mLvTaken.Contains(l / 5) ? 2 : lv >= l ? 1 : 0 }, { "id", "2001," + l * 10 }, { "des", "幻神石x" + l * 10 } });
			return new J { { "ts", tTs }, { "g", "" } };
		}
		J LevelUpTake(int _i)
		{
			if (_i < 1 || _i > 8 || lv < _i * 5 || mLvTaken.Contains(_i)) return Fail("还不能领取");
			mLvTaken.Add(_i);
			return Ok("levelup", LevelUpAward(), "receive", GrantAll("2001," + _i * 50));
		}

		//兑换码: 每个码每人一次
		readonly HashSet<string> mCodes = new HashSet<string>();
		J Cdkey(string _code)
		{
			_code = _code.Trim().ToUpper();
			if (_code != "VELDETOR" && _code != "WELCOME") return new J { { "stat", "兑换码无效" } };
			if (!mCodes.Add(_code)) return new J { { "stat", "兑换码已经用过了" } };
			return new J { { "receive", GrantAll("2001,100;2002,10000") }, { "cub", Cub() } };
		}
		#endregion

		#region 充值与VIP: p3 建订单, 平台支付成功后 p4/p6 发幻神石 (见 Player.TowerShopsRewards.cs)
		static readonly int[] sPacks = { 60, 300, 980, 1980, 3280, 6480 };
		static readonly double[] sPrices = { 0.99, 4.99, 14.99, 29.99, 49.99, 99.99 };
		readonly HashSet<int> mVipTaken = new HashSet<int>();
		J PayRatio()
		{
			List<J> tFs = new List<J>();
			for (int k = 0; k < sPacks.Length; k++)
				tFs.Add(new J { { "i", (k + 1).ToString() }, { "t", 1 }, { "r", sPrices[k] }, { "g", sPacks[k] }, { "it", "" }, { "b", sPacks[k] / 10 }, { "f", 0 }, { "a", 0 }, { "title", sPacks[k] + "幻神石" }, { "des", "赠送" + sPacks[k] / 10 }, { "s", "gem_" + (k + 1) } });
			tFs.Add(Card());
			List<string> tFlags = new List<string>();
			for (int l = 1; l <= VipMax; l++) tFlags.Add(mVipTaken.Contains(l) ? "2" : v >= l ? "1" : "0");
			return new J { { "rmb", mRmb }, { "gold", paid }, { "vip", v }, { "vipmax", VipMax }, { "flag", 0 }, { "vflag", string.Join(",", tFlags) }, { "fs", tFs } };
		}
		readonly Dictionary<string, int> mOrders = new Dictionary<string, int>();
		J Order(int _pack)
		{
			if ((_pack < 1 || _pack > sPacks.Length) && _pack != CARD) return Fail("商品不存在");
			string tOrder = uid + "-" + (mOrders.Count + 1);
			mOrders[tOrder] = _pack;
			return new J { { "palipay", Palipay(_pack, tOrder) } };
		}
		J Palipay(int _pack, string _order)
		{
			bool tCard = _pack == CARD;
			string tSku = tCard ? CARD_SKU : "gem_" + _pack;
			return new J { { "d", tCard ? "月卡" : sPacks[_pack - 1] + "幻神石" }, { "o", _order }, { "i", tSku }, { "p", (tCard ? CARD_PRICE : sPrices[_pack - 1]).ToString(System.Globalization.CultureInfo.InvariantCulture) }, { "c", 1 }, { "f", 0 }, { "s", tSku } };
		}
		//VIP礼包: 每级一次, config_vip 的 content 按 price 幻神石购买
		J VipBox(int _lv)
		{
			var r = data.Row("DB", "config_vip", "lv", _lv);
			if (r == null || _lv < 1 || _lv > v || mVipTaken.Contains(_lv)) return Fail("还不能购买");
			if (!PayGem(Data.I(r, "price"))) return Fail("幻神石不足");
			mVipTaken.Add(_lv);
			return Ok("receive", GrantAll(Data.S(r, "content")));
		}
		#endregion

		//巫女祝福: 7种 (攻击 防御 生命 闪避 命中 暴击 暴伤), 各5级, 每级加成 sWishStep, 升到n级消耗n个巫女之泪 (道具, 商店购买)
		const int TEAR = 40010;
		static readonly int[] sWishStep = { 0, 20, 10, 200, 1, 1, 1, 5 };
		readonly int[] mWish = new int[8];
		static int WishOpen(int _id) { return 1 + (_id - 1) * 5; }
		public J Witchwish()
		{
			return new J { { "num", Count(bag, TEAR) }, { "ts", Enumerable.Range(1, 7).Select(_i => new J { { "id", _i }, { "lv", mWish[_i] },
				{ "addvals", string.Join(",", Enumerable.Range(1, 5).Select(_l => _l * sWishStep[_i])) }, { "costs", "1,2,3,4,5" }, { "openlv", WishOpen(_i) } }).ToList() } };
		}
		J Wish(int _id)
		{
			if (_id < 1 || _id > 7 || lv < WishOpen(_id)) return Fail("还没有开启");
			if (mWish[_id] >= 5) return Fail("已经是最高等级");
			if (!PayItem(TEAR, mWish[_id] + 1)) return Fail("巫女之泪不足");
			mWish[_id]++;
			return Ok("witchwish", Witchwish());
		}
	}
}
