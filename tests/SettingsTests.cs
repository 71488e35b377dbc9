/*
 * Tests the settings window opened from the head portrait. The tests cover changing the head and
 * the name, the refusals for the same head, an empty name and a taken name, the sound switches,
 * the help text, and the music setting kept across a fresh sign-in. Press finds whatever shows a
 * text or a name and taps the nearest enabled collider sharing its parent. Knob reads a switch
 * state from the x position of the row's bg_76. The results are checked in Dt.inst.dCub, in
 * PlayerPrefs and on screen.
 */
using System.Linq;
using mivitia.VeldeTor;
using UnityEngine;
using Xunit;

public class SettingsTests
{
	// Taps as a finger does on what shows _what (a label's text or a GameObject's name): the tappable beside it, the nearest.
	static void Press(string _what)
	{
		// The last match in Player.Active() is taken, so when a popup repeats a text, the later
		// object is used.
		GameObject tShown = Player.Active().LastOrDefault(_g => _g.name == _what || (_g.GetComponent<UILabel>() != null && _g.GetComponent<UILabel>().text == _what));
		Assert.True(tShown != null, "nothing shows " + _what + "; on screen:\n" + Player.Look());
		Transform tParent = tShown.transform.parent;
		// Siblings are ranked by squared distance, which avoids a square root. First throws if the
		// parent has no enabled collider.
		Player.Active().Where(_g => _g.transform.parent == tParent && _g.GetComponent<Collider>() != null && _g.GetComponent<Collider>().enabled)
			.OrderBy(_g => (_g.transform.localPosition - tShown.transform.localPosition).sqrMagnitude).First().SendMessage("OnClick");
		Engine.Frame();
	}

	static void OpenSetting()
	{
		Press("char_head_bg");
		Game.Until(() => UI.instance.uMain.uWinSetting != null && Game.Can("flag_111"));
	}

	// The option's switch: its knob stands at 92 when on, 165 when off.
	static float Knob(string _option)
	{
		// The label showing the option's text is found, and its parent is the row that holds the
		// knob.
		Transform tRow = Player.Active().First(_g => _g.GetComponent<UILabel>() != null && _g.GetComponent<UILabel>().text == _option).transform.parent;
		return Player.Active().First(_g => _g.name == "bg_76" && _g.transform.parent == tRow).transform.localPosition.x;
	}

	static int Labels(string _text) { return Player.Active().Count(_g => _g.GetComponent<UILabel>() != null && _g.GetComponent<UILabel>().text == _text); }

	static bool HomeMusic() { return Player.Active().Any(_g => _g.name.StartsWith("internalSound/Map/")); }

	[Fact]
	public void J58_NewHeadAndNameShowOnTheHomeScreen()
	{
		Game.Run(() =>
		{
			Game.Home(_p => _p.AddPet(100002));
			OpenSetting();
			Press("genghuantouxiang");
			Press("icon_100002");
			Press("tihuan");
			// The window must close and the home screen must show the new head sprite,
			// head_100002.
			Game.Until(() => UI.instance.uMain.uWinSetting == null && Player.Active().Any(_g => _g.name == "head_100002"));
			Assert.Equal(100002, Dt.inst.dCub.img);

			OpenSetting();
			Game.Tap("flag_111");
			Game.Tap("sanzi");
			UILabel tInput = Player.Active().First(_g => _g.GetComponent<UIInput>() != null).GetComponent<UILabel>();
			// Tapping sanzi fills the input; the test waits until its text is no longer the
			// placeholder.
			Game.Until(() => tInput.text != "请输入角色昵称");
			string tName = tInput.text;
			Press("queren");
			Game.Until(() => Game.Shows("昵称: " + tName));
			Press("guanbi");
			Game.Until(() => UI.instance.uMain.uWinSetting == null);
			Assert.True(Game.Shows("| " + tName), Player.Look());
			Assert.Equal(tName, Dt.inst.dCub.n);
			// Gems read 250 here, while a refused rename in the next test leaves them at 300, so
			// an accepted rename costs 50.
			Assert.Equal(250, Dt.inst.dCub.g);
		});
	}

	[Fact]
	public void J58_RefusedNameOrSameHeadShowsWhy()
	{
		Game.Run(() =>
		{
			Game.Home();
			string tOld = Dt.inst.dCub.n;
			OpenSetting();
			Press("genghuantouxiang");
			Press("icon_" + Dt.inst.dCub.img);
			Press("tihuan");
			// Choosing the head already in use must show its message exactly once.
			Assert.Equal(1, Labels("已是当前头像，请选择其他头像。"));
			Press("queren");

			Press("zhanghao");
			Game.Tap("flag_111");
			Press("queren");
			// Confirming an empty name shows the prompt twice: once as the input's placeholder and
			// once in a popup.
			Assert.Equal(2, Labels("请输入角色昵称"));
			Press("queren");
			Player.TypeText(Player.Active().First(_g => _g.GetComponent<UIInput>() != null).name, tOld);
			Press("queren");
			Game.Until(() => Game.Shows("名字已被使用"));
			// The server's refusal of a taken name must leave the gems at 300.
			Assert.Equal(300, Dt.inst.dCub.g);
		});
	}

	[Fact]
	public void J59_OptionsHelpAndVersion()
	{
		Game.Run(() =>
		{
			Game.Home();
			OpenSetting();
			Assert.True(Game.Shows("Version : " + VeldeTor.instance.theSDK.getVersionShow()), Player.Look());
			Press("xuanxiang");
			// 92 means the switch is on, so background sound starts on.
			Assert.Equal(92f, Knob("背景音"));
			Press("背景音");
			Press("效果音");
			Assert.Equal(165f, Knob("背景音"));
			Assert.Equal(165f, Knob("效果音"));
			// Both prefs default to 1 when missing, so the sum is 0 only if both were written as
			// 0.
			Assert.Equal(0, PlayerPrefs.GetInt("BackgroundSound", 1) + PlayerPrefs.GetInt("EffectSound", 1));

			Press("bangzhu");
			Assert.True(Game.Shows("体力") && Game.Shows("强化") && Game.Shows("进化"), Player.Look());
			Press("强化");
			Assert.True(Game.Shows("在聚灵塔用其他式神强化"), Player.Look());
		});
	}

	[Fact]
	public void J59_MusicOffIsKeptWhenTheGameStartsAgain()
	{
		Game.Run(() =>
		{
			Game.Home();
			Assert.True(HomeMusic());
			OpenSetting();
			Press("xuanxiang");
			Press("背景音");
			// Logging out goes back to the start. bg_3 enters again, and the home screen may take
			// up to 120 s to load.
			TheSDK.instance.Logout();
			Game.Until(() => Game.Can("btnSure"));
			Game.Tap("btnSure");
			Game.Until(() => Game.Can("bg_3"));
			Game.Tap("bg_3");
			Game.Until(() => UI.instance.uMain.uHomeInfo != null && Game.Can("Summon"), 120f);
			// Background sound must stay off after the new session starts.
			Assert.False(HomeMusic());

			OpenSetting();
			Press("xuanxiang");
			Assert.Equal(165f, Knob("背景音"));
			Press("背景音");
			Assert.True(HomeMusic());
		});
	}
}
