// Plain stand-in for the game server and its resource server (not rebuilt from the real ones): member.php, login.php, ac.php, an.php, the notice board and the resource files, over HTTP on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using J = System.Collections.Generic.Dictionary<string, object>;

namespace GameServer
{
	public class Server
	{
		//请求参数, 缺省为空串
		public class Q : Dictionary<string, string>
		{
			public string S(string _k) { string v; return TryGetValue(_k, out v) ? v : ""; }
			public int I(string _k) { int v; return int.TryParse(S(_k), out v) ? v : 0; }
		}
		class Account
		{
			public string name, pwd, key;
			public Player player;
		}

		HttpListener mListener;
		Thread mThread;
		Data mData;
		string mCf, mHash;
		readonly Dictionary<string, Account> mAccounts = new Dictionary<string, Account>();
		int mNextUid = 10001;
		//新角色是否带新手引导的步骤 (真服务器总带)
		public bool newGuide = true;

		public static void Main(string[] _args)
		{
			Server tServer = new Server();
			tServer.Start(_args.Length > 0 ? int.Parse(_args[0]) : 8080, _args.Length > 1 ? _args[1] : "data");
			Console.WriteLine("GameServer listening on http://127.0.0.1:" + (_args.Length > 0 ? _args[0] : "8080") + "/");
			Thread.Sleep(Timeout.Infinite);
		}

		public void Start(int _port, string _dataDir)
		{
			mData = new Data(_dataDir);
			Player.data = mData;
			BuildResourceFiles();
			//本服的其他玩家 (无账号, 各有上阵与防守的式神), 竞技场有人可打
			for (int i = 0; i < 4; i++)
			{
				Player tOther = new Player((mNextUid++).ToString(), Player.RandomName()) { lv = 6 + i * 2 };
				Player.all[tOther.uid] = tOther;
			}
			Player.Greet();
			mListener = new HttpListener();
			mListener.Prefixes.Add("http://127.0.0.1:" + _port + "/");
			mListener.Start();
			mThread = new Thread(Loop) { IsBackground = true };
			mThread.Start();
		}

		public void Stop()
		{
			mListener.Stop();
			mListener.Close();
			mData.Close();
		}

		void Loop()
		{
			while (mListener.IsListening)
			{
				HttpListenerContext tCtx;
				try { tCtx = mListener.GetContext(); }
				catch (HttpListenerException) { return; }
				catch (ObjectDisposedException) { return; }
				ThreadPool.QueueUserWorkItem(_ => Handle(tCtx));
			}
		}

		#region 资源: hash.txt, cf.txt, DB 包
		void BuildResourceFiles()
		{
			Dictionary<string, List<J>> tDic = new Dictionary<string, List<J>>();
			foreach (string g in new[] { "DB", "Model", "Scene", "Sound", "UIAtlas", "UITexture" }) tDic[g] = new List<J>();
			foreach (string tDb in Data.DBS) tDic["DB"].Add(Item("DB&" + tDb + ".unity3d", 0, Data.Md5(mData.bytes[tDb])));
			//模型、贴图与动作包, 按 config_model / config_base / config_anim
			foreach (var m in mData.Rows("DB_Unit", "SELECT * FROM config_model"))
			{
				string tName = Data.S(m, "name"), tBone = Data.S(m, "boneID"), tPre = tName.Split('_')[0];
				Add(tDic, "Model&" + tName + "&" + tName, 5);
				Add(tDic, "Model&" + tName + "&Textures&" + tPre + "_001", 6);
				foreach (var b in mData.Rows("DB_Unit", "SELECT modelTexId FROM config_base WHERE modelTexId<>'' AND modelId=" + Data.I(m, "id")))
					Add(tDic, "Model&" + tName + "&Textures&" + tPre + "_" + Data.S(b, "modelTexId"), 6);
				Add(tDic, "Model&Anim&Bone_" + tBone + "&ControlOverride_" + tBone, 7);
				foreach (var a in mData.Rows("DB_Unit", "SELECT name FROM config_anim")) Add(tDic, "Model&Anim&Bone_" + tBone + "&" + Data.S(a, "name"), 7);
			}
			//战斗场景包, 按 config_scene
			foreach (var r in mData.Rows("DB", "SELECT sceneName FROM config_scene")) Add(tDic, "Scene&" + Data.S(r, "sceneName"), 3);
			//界面用到的外部纹理: 建筑信息界面的插图, 世界地图, 召唤方式各一张, 好友防守的插图
			foreach (string t in new[] { "panel_tx_10", "panel_tx_1", "panel_tx_2", "panel_tx_3", "panel_tx_4", "panel_tx_5", "panel_tx_6", "panel_tx_7", "panel_tx_8", "world_map", "julingtashuangzi", "summon_texture_2", "summon_texture_3", "summon_texture_11", "picture_3" }) Add(tDic, "NGUI&Textures&" + t, 2);
			foreach (var r in mData.Rows("DB", "SELECT id FROM config_item WHERE kind=6")) Add(tDic, "NGUI&Textures&summon_texture_" + Data.I(r, "id"), 2);
			mCf = JsonConvert.SerializeObject(new J { { "dic", tDic } });
			mHash = Data.Md5(Encoding.UTF8.GetBytes(mCf));
			foreach (string tDb in Data.DBS) mHash += "\n" + Data.Md5(mData.bytes[tDb]);
		}

		static J Item(string _n, int _t, string _m)
		{
			return new J { { "n", _n }, { "p", _n.Replace('&', '/') }, { "v", 1 }, { "t", _t }, { "m", _m }, { "d", 0 } };
		}
		static void Add(Dictionary<string, List<J>> _dic, string _name, int _t)
		{
			string tGroup = _t == 2 ? "UITexture" : _t == 3 ? "Scene" : "Model";
			string n = _name + ".unity3d";
			if (!_dic[tGroup].Exists(_i => (string)_i["n"] == n)) _dic[tGroup].Add(Item(n, _t, ""));
		}
		#endregion

		void Handle(HttpListenerContext _ctx)
		{
			try
			{
				string tRaw = _ctx.Request.RawUrl;
				int tMark = tRaw.IndexOf('?');
				string tPath = tMark < 0 ? tRaw : tRaw.Substring(0, tMark);
				string tFile = tPath.Substring(tPath.LastIndexOf('/') + 1);
				Q tQuery = new Q();
				foreach (string tPair in (tMark < 0 ? "" : tRaw.Substring(tMark + 1)).Split('&'))
				{
					int tEq = tPair.IndexOf('=');
					if (tEq > 0) tQuery[Unescape(tPair.Substring(0, tEq))] = Unescape(tPair.Substring(tEq + 1));
				}
				if (tFile == "hash.txt") { Send(_ctx, Encoding.UTF8.GetBytes(mHash)); return; }
				if (tFile == "cf.txt") { Send(_ctx, Encoding.UTF8.GetBytes(mCf)); return; }
				if (tFile.EndsWith(".unity3d"))
				{
					string tDb = tFile.Substring(0, tFile.Length - 8);
					Send(_ctx, tPath.EndsWith("/DB/" + tFile) && mData.bytes.ContainsKey(tDb) ? mData.bytes[tDb] : new byte[0]);
					return;
				}
				if (tFile.StartsWith("board") && tFile.EndsWith(".txt")) { Send(_ctx, Encoding.UTF8.GetBytes(Notice)); return; }
				J tAnswer;
				lock (this)
				{
					switch (tFile)
					{
						case "member.php": tAnswer = Member(tQuery, "http://" + _ctx.Request.Url.Authority + "/"); break;
						case "login.php": tAnswer = Login(tQuery); break;
						case "ac.php":
						case "an.php": tAnswer = Ac(tQuery); break;
						default: _ctx.Response.StatusCode = 404; _ctx.Response.Close(); return;
					}
				}
				tAnswer["t"] = Player.Now.ToString();
				Send(_ctx, Encoding.UTF8.GetBytes("v=" + Escape(JsonConvert.SerializeObject(tAnswer))));
			}
			catch (Exception e)
			{
				Console.WriteLine(e);
				try { _ctx.Response.StatusCode = 500; _ctx.Response.Close(); } catch (Exception) { }
			}
		}

		static string Unescape(string _s) { return Uri.UnescapeDataString(_s.Replace('+', ' ')); }

		//Uri.EscapeDataString 分段转义, 不切开代理对
		static string Escape(string _s)
		{
			StringBuilder tSb = new StringBuilder();
			for (int i = 0; i < _s.Length;)
			{
				int n = Math.Min(30000, _s.Length - i);
				if (n < _s.Length - i && char.IsHighSurrogate(_s[i + n - 1])) n--;
				tSb.Append(Uri.EscapeDataString(_s.Substring(i, n)));
				i += n;
			}
			return tSb.ToString();
		}

		static void Send(HttpListenerContext _ctx, byte[] _body)
		{
			_ctx.Response.ContentLength64 = _body.Length;
			_ctx.Response.OutputStream.Write(_body, 0, _body.Length);
			_ctx.Response.Close();
		}

		const string Notice = "欢迎来到本地服务器。\n本服为测试用服务器，数据只保存在内存中，重启后清空。";

		#region 账号: member.php, login.php
		J Member(Q _q, string _base)
		{
			string tType = _q.S("type"), tName = tType == "token" ? _q.S("rkuid") : _q.S("username");
			Account tAcc;
			mAccounts.TryGetValue(tName, out tAcc);
			int tNew = 0;
			if (tName.Length == 0) return new J { { "stat", "账号不能为空" } };
			if (tType == "token")
			{
				if (_q.S("rktoken") != "token-" + tName) return new J { { "stat", "登录验证失败" } };
				if (tAcc == null) { tAcc = mAccounts[tName] = new Account { name = tName }; tNew = 1; }
			}
			else if (tType == "register")
			{
				if (tAcc != null) return new J { { "stat", "账号已存在" } };
				tAcc = mAccounts[tName] = new Account { name = tName, pwd = _q.S("password") };
				tNew = 1;
			}
			else if (tAcc == null || tAcc.pwd != _q.S("password")) return new J { { "stat", "账号或密码错误" } };
			tAcc.key = Guid.NewGuid().ToString("N");
			Player p = tAcc.player;
			J tServer = new J { { "i", "1" }, { "n", "本地服" }, { "w", _base }, { "f", "1" }, { "o", "1" }, { "t", "" }, { "name", p == null ? "" : p.name }, { "lvl", p == null ? "1" : p.lv + "" } };
			return new J {
				{ "rguid", tAcc.name }, { "rgusk", tAcc.key }, { "rgtype", tNew },
				{ "version", new J { { "rt", 60 }, { "st", 60 }, { "i", "1" }, { "ts", new List<J> { tServer } } } },
			};
		}

		J Login(Q _q)
		{
			Account tAcc;
			if (!mAccounts.TryGetValue(_q.S("rguid"), out tAcc) || tAcc.key != _q.S("rgusk")) return new J { { "er", "301" }, { "stat", "登录已过期" } };
			if (_q.S("type") == "nickname") return new J { { "nickname", Player.RandomName() } };
			int tNew = 0;
			if (tAcc.player == null)
			{
				string tName = _q.S("nickname").Trim();
				if (tName.Length == 0) return new J { { "stat", "请输入名字" } };
				if (Player.ByName(tName) != null) return new J { { "stat", "名字已被使用" } };
				tAcc.player = new Player((mNextUid++).ToString(), tName);
				Player.all[tAcc.player.uid] = tAcc.player;
				tAcc.player.Welcome();
				if (newGuide) tAcc.player.guides = Player.NEW_GUIDES;
				tNew = 1;
			}
			tAcc.player.usk = Guid.NewGuid().ToString("N");
			return new J { { "sguid", tAcc.player.uid }, { "sgusk", tAcc.player.usk }, { "sgtype", tNew }, { "cub", tAcc.player.Cub() } };
		}
		#endregion

		J Ac(Q _q)
		{
			Player p;
			if (!Player.all.TryGetValue(_q.S("uid"), out p) || p.usk != _q.S("usk")) return new J { { "er", "301" } };
			string tAc = _q.S("ac");
			if (tAc != "action") return p.Ac(tAc, _q);
			J tAnswer = p.Action(_q.S("key"), _q);
			tAnswer["key"] = _q.S("key");
			return tAnswer;
		}
	}
}
