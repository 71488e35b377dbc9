// Plain stand-in for the game server's player record: one in-memory player per account, computed from the requests and the game's data.
using System;
using System.Collections.Generic;
using System.Linq;
using J = System.Collections.Generic.Dictionary<string, object>;

namespace GameServer
{
	public partial class Player
	{
		public static Data data;
		public static readonly Random rnd = new Random();
		public static long Now { get { return DateTimeOffset.UtcNow.ToUnixTimeSeconds(); } }

		public class Pet
		{
			public int i, ki, star, lv = 1, exp, wake, leader, locked, defence, defenceSort, spoint;
		}
		public class Rune
		{
			public int id, cfg, strenlv, pet;
		}
		public class Mail
		{
			public int id, flag = 1, cid, num, headid;
			public string title, day;
			public List<int[]> items = new List<int[]>();
		}

		#region 状态
		public string uid, usk, name;
		public int img, lv = 1, exp, g = 300, s = 10000, frd, honor, v, paid, cost, strenstone;
		public int idfa;	//1: 审核模式
		int mP, mPP = 10;
		long mPAt = Now, mPPAt = Now;
		public List<Pet> pets = new List<Pet>();
		public int slot = 50;
		//式神、御守与邮件的id: 全服唯一
		static int sNextId = 1;
		public Dictionary<int, int> builds = new Dictionary<int, int>();
		public Dictionary<int, int> bag = new Dictionary<int, int>();
		public Dictionary<int, int> essence = new Dictionary<int, int>();
		public List<Rune> runes = new List<Rune>();
		//区块或城市 -> 通关的最大关卡id
		public Dictionary<int, int> progress = new Dictionary<int, int>();
		//有次数限制的关卡 -> 今日剩余次数
		Dictionary<int, int> mTries = new Dictionary<int, int>();
		long mTriesDay;
		public string guides = "";
		//新角色的引导步骤 "id;…", 按引导的次序: 小黑屋与藏宝船(1), 两次召唤, 对白, 第一场战斗, 召唤卷召唤, 讨伐珊瑚, 佩戴与强化御守, 聚灵塔与强化式神, 收尾的对白; 到等级时开启竞技场(80)与布置防守, 法术店(81), 酒馆(82)与免费许愿, 地下城(83)与幻之渊, 神秘商店(86), 御神坛(84)与转换, 试炼塔(85); 战败后的强化 (8, 802); 第1~7章通关奖励的领取 (13, 27, 31, 35, 39, 43, 47: 客户端只在这一步未完成时给领取图标)
		public const string NEW_GUIDES = "1;101;102;2;401;3;4;5;9;6;11;7;80;17;81;18;82;20;83;19;86;84;1701;85;1703;8;802;13;27;31;35;39;43;47";
		public long poolAt = Now, mineAt = Now;
		public List<Mail> mails = new List<Mail>();
		public List<string> friends = new List<string>(), invites = new List<string>();
		public HashSet<int> kinds = new HashSet<int>();
		#endregion

		//本级VIP的特权 (config_vip)
		public Dictionary<string, object> Vip { get { return data.Row("DB", "config_vip", "lv", v); } }
		public static int VipMax { get { return data.Rows("DB", "SELECT lv FROM config_vip").Count - 1; } }

		public Player(string _uid, string _name)
		{
			uid = _uid;
			name = _name;
			foreach (var tRow in data.Rows("DB", "SELECT id FROM config_build")) builds[Data.I(tRow, "id")] = 1;
			mP = MaxP;
			//初始式神: 1星中随机一个, 作为主角上阵
			List<int> tKinds = SummonPool(1, 1, 0);
			Pet tPet = AddPet(tKinds[rnd.Next(tKinds.Count)]);
			tPet.leader = 1;
			tPet.defence = 1;
			tPet.defenceSort = 1;
			img = tPet.ki;
			progress[BlockIds()[0]] = 0;
			//客户端的信各带一项附件
			SendMail("欢迎来到本服", 0, 2001, 100);
			SendMail("欢迎来到本服", 0, 20001, 1);
		}

		#region 体力与竞技券 (5分钟/30分钟恢复1点)
		public int MaxP
		{
			get
			{
				int tMax = 60;
				for (int i = 2; i <= lv; i++) tMax += Data.I(data.Row("DB", "config_lv_up", "id", i), "powerAdd");
				return tMax;
			}
		}
		static void Regen(ref int _v, ref long _at, int _max, int _sec)
		{
			long tNow = Now;
			if (_v >= _max) { _at = tNow; return; }
			int tAdd = (int)((tNow - _at) / _sec);
			_v = Math.Min(_max, _v + tAdd);
			_at = _v >= _max ? tNow : _at + tAdd * _sec;
		}
		public int P { get { Regen(ref mP, ref mPAt, MaxP, 300); return mP; } set { Regen(ref mP, ref mPAt, MaxP, 300); mP = value; } }
		public int PP { get { Regen(ref mPP, ref mPPAt, 10, 1800); return mPP; } set { Regen(ref mPP, ref mPPAt, 10, 1800); mPP = value; } }
		#endregion

		#region 等级与经验
		//升级所需经验 (表里没有): 等级×30
		public static int NeedExp(int _lv) { return _lv * 30; }

		//加玩家经验, 返回升到的等级 (没升级为0)
		public int AddExp(int _exp)
		{
			exp += _exp;
			int tOld = lv;
			while (exp >= NeedExp(lv) && data.Row("DB", "config_lv_up", "id", lv + 1) != null)
			{
				exp -= NeedExp(lv);
				lv++;
				var tUp = data.Row("DB", "config_lv_up", "id", lv);
				s += Data.I(tUp, "goldAdd");
				if (Data.I(tUp, "powerFull") == 1) P = Math.Max(P, MaxP);
			}
			return lv > tOld ? lv : 0;
		}

		public static int PetNeedExp(Pet _p) { return Data.I(data.Row("DB_Unit", "config_unit_exp", "lv", _p.lv), "star" + _p.star); }
		public static int PetMaxLv(Pet _p) { return Data.I(data.Row("DB_Unit", "config_eat_exp", "star", _p.star), "lvMax"); }

		public static void AddPetExp(Pet _p, int _exp)
		{
			_p.exp += _exp;
			while (_p.lv < PetMaxLv(_p) && PetNeedExp(_p) > 0 && _p.exp >= PetNeedExp(_p))
			{
				_p.exp -= PetNeedExp(_p);
				_p.lv++;
			}
			if (_p.lv >= PetMaxLv(_p)) _p.exp = 0;
		}
		#endregion

		#region 式神
		//可召唤的式神: 星级范围内, 能出售的非觉醒式神; _element 为0时不限属性
		public static List<int> SummonPool(int _min, int _max, int _element)
		{
			string tSql = "SELECT kindId FROM config_base WHERE sell>0 AND kind<2 AND wakeFromId=0 AND star>=" + _min + " AND star<=" + _max;
			if (_element > 0) tSql += " AND element=" + _element;
			return data.Rows("DB_Unit", tSql).Select(_r => Data.I(_r, "kindId")).ToList();
		}

		public Pet AddPet(int _kind)
		{
			Pet tPet = new Pet { i = sNextId++, ki = _kind, star = Data.I(data.Base(_kind), "star") };
			pets.Add(tPet);
			kinds.Add(_kind);
			return tPet;
		}

		public Pet FindPet(int _id) { return pets.FirstOrDefault(_p => _p.i == _id); }

		public List<Pet> PetsOf(string _ids)
		{
			List<Pet> tList = new List<Pet>();
			foreach (string t in (_ids ?? "").Split(',', ';'))
			{
				int tId;
				Pet tPet = int.TryParse(t, out tId) ? FindPet(tId) : null;
				if (tPet != null && !tList.Contains(tPet)) tList.Add(tPet);
			}
			return tList;
		}

		static string Two(float _v) { return ((int)Math.Round(_v)) + ",0"; }
		static readonly float[] sStarRatio = { 0f, 0.15f, 0.20f, 0.24f, 0.30f, 0.36f, 0.54f };

		public J PetJson(Pet _p)
		{
			var b = data.Base(_p.ki);
			Func<string, float> tGrown = _c => Data.F(b, _c) + Data.F(b, _c + "Grow") * _p.lv;
			Func<string, string> tStat = _c => Two(tGrown(_c));
			//血攻防同 UWinStrength.CurrentProperty: (基础 + 等级×成长) × (1 + 各星级加成 + 觉醒加成), 取整
			float tRatio = 0f;
			for (int k = 0; k < _p.star; k++) tRatio += sStarRatio[k];
			float tMul = 1 + tRatio + (Data.I(b, "wakeFromId") != 0 ? 0.3f : 0f);
			Func<string, string> tMain = _c => (int)(tGrown(_c) * tMul) + ",0";
			List<J> tSkills = new List<J>();
			for (int k = 0; k <= 4; k++)
			{
				int tSkill = Data.I(b, "skill" + k);
				if (tSkill > 0) tSkills.Add(new J { { "id", tSkill }, { "lv", 1 } });
			}
			return new J {
				{ "i", _p.i }, { "ki", _p.ki }, { "star", _p.star }, { "spoint", _p.spoint + "/" + Data.I(data.Row("DB_Unit", "config_unit_evolve", "star", _p.star), "needPoint") }, { "exp", _p.exp + "/" + PetNeedExp(_p) },
				{ "skpoint", "" }, { "sklvl", "" }, { "skspend", 0 }, { "lv", _p.lv + "/" + PetMaxLv(_p) },
				{ "hp", tMain("power") }, { "atk", tMain("atk") }, { "def", tMain("def") }, { "spd", Two(Data.F(b, "atkSpeed")) },
				{ "crt", tStat("crit") }, { "dmg", tStat("critHert") }, { "hit", tStat("hit") }, { "evd", tStat("hitOffset") },
				{ "res", Data.F(b, "resist").ToString(System.Globalization.CultureInfo.InvariantCulture) + ",0" }, { "blood", "0" },
				{ "leader", _p.leader }, { "locked", _p.locked }, { "defence", _p.defence }, { "wake", _p.wake }, { "skills", tSkills },
				{ "rune", new J { { "ts", runes.Where(_r => _r.pet == _p.i).Select(RuneJson).ToList() } } },
				{ "wakemat", new List<J>() }, { "defenceSort", _p.defenceSort }, { "passive", 0 },
			};
		}
		#endregion

		#region 符文
		public Rune AddRune(int _cfg)
		{
			Rune tRune = new Rune { id = sNextId++, cfg = _cfg };
			runes.Add(tRune);
			return tRune;
		}

		static J Prop(string _s)
		{
			string[] t = _s.Split(',');
			return t.Length < 2 ? null : new J { { "id", int.Parse(t[0]) }, { "value", float.Parse(t[1], System.Globalization.CultureInfo.InvariantCulture) } };
		}

		public J RuneJson(Rune _r)
		{
			var c = data.Row("DB", "config_rune", "id", _r.cfg);
			List<J> tExt = new List<J>();
			for (int k = 1; k <= 4; k++)
			{
				J tProp = Prop(Data.S(c, "extProp" + k));
				if (tProp != null) tExt.Add(tProp);
			}
			return new J {
				{ "id", _r.id }, { "setid", Data.I(c, "setId") }, { "idx", Data.I(c, "idx") }, { "strenlv", _r.strenlv }, { "star", Data.I(c, "star") },
				{ "quality", Data.I(c, "quality") }, { "removePrice", Data.I(c, "removePrice") }, { "salePrice", Data.I(c, "salePrice") },
				{ "mainProp", Prop(Data.S(c, "mainProp")) }, { "prefProp", Prop(Data.S(c, "prefProp")) }, { "extProp", tExt },
			};
		}
		#endregion

		#region 奖励
		//发放一项奖励并记入 receive (DNetReceive 的形状)
		public void Grant(int _id, int _num, J _receive)
		{
			if (_num <= 0) return;
			switch (_id)
			{
				case 1002: case 2002: s += _num; Add(_receive, "s", _num); return;
				case 1003: case 2001: g += _num; Add(_receive, "g", _num); return;
				case 1001: case 2003: P += _num; Add(_receive, "p", _num); return;
				case 1004: honor += _num; Tick("honor", _num); Add(_receive, "pvp", _num); return;
				case 2006: honor += _num; Tick("honor", _num); Add(_receive, "h", _num); return;
				case 2004: PP += _num; return;
				case 2005: AddExp(_num); return;
			}
			if (_id >= 100000)
			{
				for (int k = 0; k < _num; k++) List(_receive, "pet").Add(PetJson(AddPet(_id)));
			}
			else if (_id >= 90000 && data.Row("DB", "config_rune", "id", _id) != null)
			{
				for (int k = 0; k < _num; k++) List(_receive, "rune").Add(RuneJson(AddRune(_id)));
			}
			else if (data.Row("DB", "config_essence", "id", _id) != null)
			{
				essence[_id] = Count(essence, _id) + _num;
				List(_receive, "essence").Add(new J { { "id", _id }, { "num", _num } });
			}
			else
			{
				bag[_id] = Count(bag, _id) + _num;
				List(_receive, "item").Add(new J { { "id", _id }, { "count", _num } });
			}
		}

		//"id,数量;id,数量" 全部发放
		public J GrantAll(string _list, int _times = 1)
		{
			J tReceive = new J();
			foreach (string t in (_list ?? "").Split(';'))
			{
				string[] tPart = t.Split(',');
				if (tPart.Length >= 2) Grant(int.Parse(tPart[0]), int.Parse(tPart[1]) * _times, tReceive);
			}
			return tReceive;
		}

		static void Add(J _j, string _k, int _n) { _j[_k] = (_j.ContainsKey(_k) ? (int)_j[_k] : 0) + _n; }
		static List<J> List(J _j, string _k)
		{
			if (!_j.ContainsKey(_k)) _j[_k] = new List<J>();
			return (List<J>)_j[_k];
		}
		public static int Count(Dictionary<int, int> _d, int _id) { int n; return _d.TryGetValue(_id, out n) ? n : 0; }

		//花费: 足够时扣掉并返回 true
		public bool PayGem(int _n) { if (g < _n) return false; g -= _n; cost += _n; return true; }
		public bool PayCoin(int _n) { if (s < _n) return false; s -= _n; return true; }
		public bool PayItem(int _id, int _n)
		{
			if (Count(bag, _id) < _n) return false;
			if (_n <= 0) return true;
			bag[_id] -= _n;
			if (bag[_id] == 0) bag.Remove(_id);
			return true;
		}
		#endregion

		#region 地图
		public static List<int> BlockIds() { return Data.Ints(Data.S(data.Row("DB", "config_map", "id", 1), "blockList"), ';'); }
		public static List<int> CityIds() { return Data.Ints(Data.S(data.Row("DB", "config_map", "id", 1), "cityList"), ';'); }

		//关卡所在的区块或城市 (城市id 加 100000 区分), 难度; 没有时为0
		public static int Owner(int _level, out int _degree)
		{
			_degree = Data.I(data.Level(_level), "degree");
			foreach (int b in BlockIds())
			{
				var r = data.Row("DB", "config_block", "id", b);
				if ((Data.S(r, "levelsListNormal") + ";" + Data.S(r, "levelsListHard") + ";" + Data.S(r, "levelsListHell")).Split(';').Contains(_level + "")) return b;
			}
			foreach (int c in CityIds())
			{
				if (Data.S(data.Row("DB", "config_city", "id", c), "levelsList").Split(';').Contains(_level + "")) return 100000 + c;
			}
			return 0;
		}

		//困难、地狱和城市关卡每天的次数 (VIP 的 blockNum, 城市另加 activityCityNum)
		public int Tries(int _level)
		{
			long tDay = Now / 86400;
			if (tDay != mTriesDay) { mTries.Clear(); mTriesDay = tDay; }
			int tDegree, tOwner = Owner(_level, out tDegree);
			if (tOwner < 100000 && tDegree <= 1) return -1;
			return mTries.ContainsKey(_level) ? mTries[_level] : Data.I(Vip, "blockNum") + (tOwner >= 100000 ? Data.I(Vip, "activityCityNum") : 0);
		}
		public void UseTry(int _level) { int n = Tries(_level); if (n > 0) mTries[_level] = n - 1; }

		public J Map()
		{
			List<J> tBlocks = new List<J>(), tCities = new List<J>();
			List<string> tBnum = new List<string>(), tCnum = new List<string>();
			foreach (int b in BlockIds())
			{
				if (!progress.ContainsKey(b)) continue;
				tBlocks.Add(new J { { "i", b }, { "c", progress[b] }, { "f", "0" }, { "t", 0 }, { "pkstr", "" }, { "fightNum", 0 } });
				var r = data.Row("DB", "config_block", "id", b);
				foreach (int l in Data.Ints(Data.S(r, "levelsListHard") + ";" + Data.S(r, "levelsListHell"), ';')) tBnum.Add(l + "," + Tries(l));
			}
			foreach (int c in CityIds())
			{
				var r = data.Row("DB", "config_city", "id", c);
				if (Data.I(r, "needLv") > lv) continue;
				int tProg = progress.ContainsKey(100000 + c) ? progress[100000 + c] : 0;
				List<int> tLevels = Data.Ints(Data.S(r, "levelsList"), ';');
				foreach (int l in tLevels) tCnum.Add(l + "," + Tries(l));
				//t: 今天用过这座城的次数时, 离次数重置 (零点) 的秒数; 倒计时完客户端再要 map
				int tReset = tLevels.Any(mTries.ContainsKey) ? (int)(86400 - Now % 86400) : 0;
				tCities.Add(new J { { "i", c }, { "c", tProg }, { "f", tProg >= tLevels.Last() ? "1" : "0" }, { "t", tReset }, { "pkstr", "" }, { "fightNum", 0 } });
			}
			return new J {
				{ "blocks", tBlocks }, { "city", new List<J> { new J { { "i", 1 }, { "ts", tCities }, { "f", "" } } } },
				{ "bnum", string.Join(";", tBnum) }, { "cnum", string.Join(";", tCnum) },
			};
		}

		//记下通关, 通关区块最后一个普通关卡时开启下一个区块
		public void Clear(int _level)
		{
			int tDegree;
			int tOwner = Owner(_level, out tDegree);
			if (tOwner == 0) return;
			progress[tOwner] = Math.Max(progress.ContainsKey(tOwner) ? progress[tOwner] : 0, _level);
			List<int> tBlocks = BlockIds();
			int tIdx = tBlocks.IndexOf(tOwner);
			if (tIdx >= 0 && tIdx + 1 < tBlocks.Count && !progress.ContainsKey(tBlocks[tIdx + 1])
				&& Data.Ints(Data.S(data.Row("DB", "config_block", "id", tOwner), "levelsListNormal"), ';').Last() <= progress[tOwner])
			{
				progress[tBlocks[tIdx + 1]] = 0;
			}
		}

		//关卡可以打: 同区块里前一关已通关
		public bool Unlocked(int _level)
		{
			int tDegree;
			int tOwner = Owner(_level, out tDegree);
			if (tOwner == 0 || !progress.ContainsKey(tOwner) && tOwner < 100000) return false;
			if (tOwner >= 100000)
			{
				var r = data.Row("DB", "config_city", "id", tOwner - 100000);
				List<int> tList = Data.Ints(Data.S(r, "levelsList"), ';');
				int tProg = progress.ContainsKey(tOwner) ? progress[tOwner] : 0;
				return Data.I(r, "needLv") <= lv && (tList.IndexOf(_level) == 0 || tList.IndexOf(_level) <= tList.IndexOf(tProg) + 1);
			}
			var b = data.Row("DB", "config_block", "id", tOwner);
			List<int> tAll = Data.Ints(Data.S(b, "levelsListNormal") + ";" + Data.S(b, "levelsListHard") + ";" + Data.S(b, "levelsListHell"), ';');
			int tAt = tAll.IndexOf(_level);
			return tAt == 0 || tAll[tAt - 1] <= progress[tOwner];
		}
		#endregion

		#region 主页数据
		public int TipPub { get { return PubFree(); } }

		//奖励列表 (f: 0未达成 1可领 2已领) 的提示: 有没领完的就显示, 数字为可领的个数
		static string Tip(List<J> _list) { return _list.Any(_t => (int)_t["f"] != 2) ? "1," + _list.Count(_t => (int)_t["f"] == 1) : "0,0"; }

		public J Cub()
		{
			J tTips = new J();
			for (int k = 1; k <= 25; k++) tTips["tip" + k.ToString("00")] = "0,0";
			int tMail = mails.Count(_m => _m.flag == 1);
			tTips["tip04"] = (tMail > 0 ? 1 : 0) + "," + tMail;
			tTips["tip08"] = (TipPub > 0 ? 1 : 0) + "," + TipPub;
			tTips["tip09"] = (invites.Count > 0 ? 1 : 0) + "," + invites.Count;
			tTips["tip10"] = SignedToday ? "0,0" : "1,1";
			for (int k = 1; k <= 3; k++) { int n = TaskReady(k); tTips["tip0" + k] = (n > 0 ? 1 : 0) + "," + n; }
			//主页右侧图标: 还有可做的才显示, 数字为可领取的个数
			Plutus();
			tTips["tip07"] = mPlutusUsed < PlutusMax ? "1," + (PlutusMax - mPlutusUsed) : "0,0";
			tTips["tip12"] = mFirstBag ? "0,0" : "1," + (paid > 0 ? 1 : 0);
			tTips["tip15"] = Tip((List<J>)SaleSts(true)["ps"]);
			tTips["tip16"] = Tip((List<J>)SaleSts(false)["ps"]);
			tTips["tip18"] = Tip((List<J>)Dayline()["ts"]);
			tTips["tip19"] = Tip((List<J>)Online()["ts"]);
			//每日充值: tip25 开启主界面活动入口, tip24 活动窗的菜单与红点
			tTips["tip24"] = tTips["tip25"] = Tip((List<J>)DailyPay()["ts"]);
			int tP = P, tPP = PP;
			return new J {
				{ "i", uid }, { "n", name }, { "img", img }, { "l", lv }, { "e", exp + "/" + NeedExp(lv) }, { "p", tP + "/" + MaxP },
				{ "t", tP < MaxP ? (int)(300 - (Now - mPAt)) : 0 }, { "pp", tPP + "/10" }, { "pt", tPP < 10 ? (int)(1800 - (Now - mPPAt)) : 0 },
				{ "g", g }, { "s", s }, { "frd", frd }, { "pvp", honor }, { "v", v }, { "strenstone", strenstone }, { "dan", Count(bag, 50001) }, { "dan2", Count(bag, 50002) },
				{ "clean", 0 }, { "aglory", 0 }, { "guildid", "" }, { "guildlvl", "" }, { "b", "" }, { "taskguide", TaskGuide() }, { "tips", tTips },
				{ "pow", (double)Power() }, { "powmax", Power() }, { "cname", "" }, { "idfa", idfa }, { "md", "" }, { "pnum", 1 },
			};
		}

		//战力: 上阵式神的攻防血之和
		public int Power()
		{
			int tSum = 0;
			foreach (Pet p in pets.Where(_p => _p.defence > 0))
			{
				var b = data.Base(p.ki);
				tSum += (int)(Data.F(b, "atk") + Data.F(b, "def") + Data.F(b, "power") / 10 + (Data.F(b, "atkGrow") + Data.F(b, "defGrow") + Data.F(b, "powerGrow") / 10) * (p.lv - 1));
			}
			return tSum;
		}

		//主线任务提示: "第几章,本章通关的普通关卡数", 领完全部为 "章数,关卡数+1"
		public string TaskGuide()
		{
			List<int> tBlocks = BlockIds();
			if (mChapter >= tBlocks.Count) return tBlocks.Count + "," + (Data.Ints(Data.S(data.Row("DB", "config_block", "id", tBlocks.Last()), "levelsListNormal"), ';').Count + 1);
			int b = tBlocks[mChapter];
			int tDone = progress.ContainsKey(b) ? Data.Ints(Data.S(data.Row("DB", "config_block", "id", b), "levelsListNormal"), ';').Count(_l => _l <= progress[b]) : 0;
			return (mChapter + 1) + "," + tDone;
		}

		//幻晶池 (5) 产幻神石, 聚宝箱 (8) 产铜币: 按建筑等级的每小时产量, 容量按VIP (同客户端的信息界面与计数)
		int[] Mine(int _build, long _at)
		{
			var r = data.Row("DB", "config_build", "id", _build);
			string[] tPerLevel = Data.S(r, "changeValue").Split(';');
			int tLevel = Math.Max(1, Count(builds, _build));
			if (tLevel > tPerLevel.Length || tPerLevel[tLevel - 1].Length == 0) return new[] { 0, 0 };
			List<int> tIds = Data.Ints(tPerLevel[tLevel - 1], ',');
			int tRate = (int)Data.F(data.Row("DB", "config_build_update_effect", "id", tIds[0]), "changeValue");
			int tCap = Data.I(Vip, _build == 5 ? "gemMax" : "goldMax");
			if (tRate <= 0) return new[] { 0, 0 };
			long tSec = Now - _at;
			int tHave = (int)Math.Min(tCap, tSec * tRate / 3600);
			int tNext = tHave >= tCap ? 0 : (int)Math.Ceiling((tHave + 1) * 3600.0 / tRate - tSec);
			return new[] { tHave, tNext };
		}
		public J Csb()
		{
			int[] tPool = Mine(5, poolAt), tMine = Mine(8, mineAt);
			return new J { { "g", tPool[0] }, { "gt", (double)tPool[1] }, { "s", tMine[0] }, { "st", (double)tMine[1] } };
		}
		public int Collect(bool _pool)
		{
			int tHave = _pool ? Mine(5, poolAt)[0] : Mine(8, mineAt)[0];
			//什么也没收到时不重新计时
			if (tHave == 0) return 0;
			if (_pool) { g += tHave; poolAt = Now; } else { s += tHave; mineAt = Now; }
			return tHave;
		}

		public J Build() { return new J { { "ts", builds.Select(_b => new J { { "id", _b.Key }, { "lv", _b.Value } }).ToList() } }; }
		public J Pets() { return new J { { "slot", slot }, { "ts", pets.Select(PetJson).ToList() } }; }
		public J Bag() { return new J { { "ts", bag.Select(_b => new J { { "id", _b.Key }, { "num", _b.Value } }).ToList() } }; }
		public J Essence() { return new J { { "ts", essence.Select(_b => new J { { "id", _b.Key }, { "num", _b.Value } }).ToList() } }; }
		public J Runes() { return new J { { "ts", runes.Where(_r => _r.pet == 0).Select(RuneJson).ToList() } }; }
		public J Guide() { return new J { { "guides", guides } }; }
		bool HasGuide(int _id) { return guides.Split(';').Any(_g => _g.Split(',')[0] == _id.ToString()); }
		//引导正走到第4步讨伐珊瑚 (之前的步骤都已完成): 打赢时珊瑚掉下它的永生御守, 第5步佩戴用; 有第9步时还有强化它用的两个强化石
		const int CORAL_AMULET = 90101, GUIDE_STONES = 2;
		void GuideDrop(J _receive)
		{
			if (guides.Split(';')[0].Split(',')[0] != "4") return;
			Grant(CORAL_AMULET, 1, _receive);
			if (HasGuide(9)) strenstone += GUIDE_STONES;
		}

		public J Home()
		{
			return new J {
				{ "cub", Cub() }, { "csb", Csb() }, { "guide", Guide() }, { "build", Build() }, { "pet", Pets() }, { "map", Map() },
				{ "essence", Essence() }, { "rune", Runes() }, { "pub", Pub() }, { "bag", Bag() }, { "witchwish", Witchwish() },
				{ "summon", Summon() }, { "activitynews", ActivityNews() }, { "signin", Signin() },
			};
		}
		#endregion
	}
}
