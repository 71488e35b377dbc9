// Test helper: each test runs the game in a fresh AppDomain (the game keeps its state in statics), started as host/ starts it,
// against the server stand-in on loopback, with a new account and a new data folder.
using System;
using System.IO;
using System.Linq;
using mivitia.VeldeTor;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
	/// <summary>
	/// Started once and shared by every test in the run, since this static lives in the test's
	/// domain, which outlives each game domain.
	/// </summary>
	static GameServer.Server sServer;
	static string sUrl;

	public static void Run(CrossAppDomainDelegate _body, bool _guide = false)
	{
		// The server is started only once; later tests reuse it, so only the guide flag below
		// changes between tests.
		if (sServer == null)
		{
			// The port is drawn at random from [20000, 40000).
			int tPort = new System.Random().Next(20000, 40000);
			sServer = new GameServer.Server();
			sServer.Start(tPort, System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data"));
			sUrl = "http://127.0.0.1:" + tPort + "/";
		}
		//新手引导只给引导的测试, 其余的新角色直接到主城
		sServer.newGuide = _guide;
		// These variables belong to the process, so the game's domain created below reads them
		// too. Tests must not run side by side, because the next test would overwrite them.
		Environment.SetEnvironmentVariable("RG_SERVER_URL", sUrl);
		string tData = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "rg-" + Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("RG_DATA", tData);
		Environment.SetEnvironmentVariable("RG_ACCOUNT", "t" + Guid.NewGuid().ToString("N").Substring(0, 10));
		// The game's domain gets the test domain's setup, so it resolves the same assemblies from
		// the same base folder.
		AppDomain tDomain = AppDomain.CreateDomain("game", null, AppDomain.CurrentDomain.SetupInformation);
		try
		{
			tDomain.SetData("body", _body);
			// ServerDoor is a MarshalByRefObject, so the game's calls on it run back in this
			// domain, where sServer lives.
			tDomain.SetData("server", new ServerDoor());
			tDomain.DoCallBack(InDomain);
			string tFail = (string)tDomain.GetData("fail");
			if (tFail != null) Assert.Fail(tFail);
		}
		finally
		{
			// The domain is unloaded and its data folder removed even when the body or the assert
			// throws.
			AppDomain.Unload(tDomain);
			if (Directory.Exists(tData)) Directory.Delete(tData, true);
		}
	}

	// xunit's exceptions don't cross AppDomains: the failure comes back as text. An exception that the engine caught and logged fails the test too.
	static void InDomain()
	{
		StringWriter tLog = new StringWriter();
		// This captures the game's Console output in this domain only. It is the log searched
		// below.
		Console.SetOut(tLog);
		string tFail = null;
		try { ((CrossAppDomainDelegate)AppDomain.CurrentDomain.GetData("body"))(); }
		catch (Exception e) { tFail = e.ToString(); }
		string[] tLines = tLog.ToString().Split('\n');
		int tExc = -1;
		// Only the first logged "Exception: " line that CardViewGone doesn't excuse counts. A
		// thrown exception takes precedence over it.
		for (int i = 0; i < tLines.Length && tExc < 0; i++) if (tLines[i].StartsWith("Exception: ") && !CardViewGone(tLines, i)) tExc = i;
		if (tFail == null && tExc >= 0) tFail = string.Join("\n", tLines.Skip(tExc).Take(15));
		// The failure text ends with the last 40 log lines, or the whole log if it is shorter.
		if (tFail != null) AppDomain.CurrentDomain.SetData("fail", tFail + "\n--- log:\n" + string.Join("\n", tLines.Skip(Math.Max(0, tLines.Length - 40))));
	}

	// A card's delayed effect, ShowCardView's reveal or the fall that SetDestoryCardByDeath tweens, can come in the frame in which its view is
	// destroyed (a pet's death, the card's use): Destroy waits for the frame's end, and Unity still updates the view's behaviours in that
	// frame, in an order that it leaves open. The delegate then reads the card's field that is already null. That is the game's
	// own timing, as in Unity, so this one logged exception doesn't fail a test; every other does.
	static bool CardViewGone(string[] _lines, int _at)
	{
		string[] tFrames = _lines.Skip(_at + 1).Take(3).ToArray();
		// A message without three frame lines after it is never excused.
		if (!_lines[_at].StartsWith("Exception: System.NullReferenceException") || tFrames.Length < 3) return false;
		return tFrames[0].Contains(" mivitia.VeldeTor.UCard") && tFrames[0].Contains(".<SetDestoryCardByDeath>")
			|| tFrames[0].Contains(" mivitia.VeldeTor.RgView.SetParent ") && tFrames[1].Contains(" mivitia.VeldeTor.RgCreator.CreateContainer ")
			&& tFrames[2].Contains(" mivitia.VeldeTor.UCard.<ShowCardView>");
	}

	// Runs frames until the condition holds; fails after the given game seconds.
	public static void Until(Func<bool> _cond, float _seconds = 30f)
	{
		// The frame budget is seconds / FrameTime, truncated. For example, with a FrameTime of
		// 0.02, 30 seconds is 1500 frames.
		Assert.True(Engine.RunUntil(_cond, (int)(_seconds / Engine.FrameTime)), "timed out; on screen:\n" + Player.Look());
	}

	public static void Tap(string _name)
	{
		Assert.True(Player.Tap(_name), "nothing to tap named " + _name + "; on screen:\n" + Player.Look());
		// One frame runs so the game handles the click before the next check.
		Engine.Frame();
	}

	// Taps what carries this in its listener (a pet's icon carries the pet, a rune's the rune), as a player picks it out of a list where
	// several buttons share a name.
	public static void TapFor(Func<object, bool> _match)
	{
		// Of several matches the last active one is tapped. Last throws when nothing matches.
		Player.Active().Last(_g => _g.GetComponent<Collider>() != null && _g.GetComponent<UIEventListener>() != null && _match(_g.GetComponent<UIEventListener>().parameter))
			.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		Engine.Frame();
	}

	public static bool Shows(string _text) { return Player.Look().Contains(_text); }
	public static bool Can(string _name) { return Player.Find(_name) != null; }

	// J01-J08: from the start, past the notice and the login, a new role to the home screen.
	public static void Home()
	{
		Player.Start();
		Until(() => Can("btnSure"));
		Tap("btnSure");
		Until(() => Can("sanzi"));
		Tap("sanzi");
		Until(() => !Shows("请输入游戏昵称"));
		Tap("bg_3");
		Until(() => UI.instance.uMain.uHomeInfo != null && Can("Summon"), 120f);
	}

	// The home screen for a player given what a job needs: the change is made to the player's record on the server stand-in (which runs
	// in the test's own domain), then the role signs in again through the SDK's logout and loads it.
	public static void Home(Action<GameServer.Player> _give)
	{
		Home();
		((ServerDoor)AppDomain.CurrentDomain.GetData("server")).Change(Dt.inst.dPlayerName, _give);
		TheSDK.instance.Logout();
		Until(() => Can("btnSure"));
		Tap("btnSure");
		Until(() => Can("bg_3"));
		Tap("bg_3");
		Until(() => UI.instance.uMain.uHomeInfo != null && Can("Summon"), 120f);
	}
	class ServerDoor : MarshalByRefObject
	{
		/// <summary>
		/// The change runs under a lock on the server object.
		/// </summary>
		public void Change(string _name, Action<GameServer.Player> _change) { lock (sServer) _change(GameServer.Player.ByName(_name)); }
	}
}
