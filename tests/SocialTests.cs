/*
 * Tests chat, player cards, friends and mail from the home screen. Chat tests type into the first
 * active UIInput and send with the fasong button. They read the list and the send mask of
 * UWinChat. Friend tests switch tabs and press row buttons through TapHandler, which finds a
 * button by the name of the method its onClick delegate runs. They then wait on the friendlist,
 * friendinvite and friendadd data of UWinFriend. Most results are awaited with Game.Until, because
 * each action waits for a server answer.
 */
using System.Linq;
using mivitia.VeldeTor;
using UnityEngine;
using Xunit;

// J45-J48: chat, inspecting players, friends and mail, from the home screen.
public class SocialTests
{
	// From the home screen (its activity notice closed): the chat strip's button opens the chat window.
	static void OpenChat()
	{
		Game.Tap("close_btn");
		// One second gives the notice time to close before chat_btn is tapped.
		Engine.RunSeconds(1f);
		Game.Tap("chat_btn");
		Game.Until(() => UI.instance.uMain.uWinChat != null && Game.Shows("大家好"));
	}

	static UIInput Input() { return Player.Active().First(_g => _g.GetComponent<UIInput>() != null).GetComponent<UIInput>(); }

	// Types a message and sends it; the list comes back with it (and a new, empty input).
	static void Say(string _text)
	{
		Input().value = _text;
		TapButton("fasong");
		// The input is cleared and the text appears in the list once the send is answered.
		Game.Until(() => Input().value == "" && Game.Shows(_text));
	}

	// Taps the button whose text sprite is _text (the buttons of a panel share the name bg_3).
	static void TapButton(string _text)
	{
		Transform tText = Player.Active().Last(_g => _g.name == _text).transform;
		// Among the bg_3 buttons, the last one sharing the text sprite's parent is tapped.
		Player.Active().Last(_g => _g.transform.parent == tText.parent && _g.name == "bg_3").SendMessage("OnClick");
		Engine.Frame();
	}

	// Opens the card of a player who spoke in the chat.
	static UWinChat.UserInfo TapSpeaker()
	{
		// Speaker names are the only listeners carrying a UserInfo parameter, and the first one is
		// used.
		GameObject tName = Player.Active().First(_g => _g.GetComponent<UIEventListener>() != null && _g.GetComponent<UIEventListener>().parameter is UWinChat.UserInfo);
		tName.SendMessage("OnClick");
		Engine.Frame();
		return (UWinChat.UserInfo)tName.GetComponent<UIEventListener>().parameter;
	}

	// Taps the button whose listener runs the handler of that name (and carries that parameter, if given), as a player picks a row's button.
	static void TapHandler(string _handler, object _param = null)
	{
		// A button matches when any delegate in its onClick list has that method name. A null
		// _param matches any parameter; otherwise _param.Equals(parameter) must hold, so "1"
		// matches a string parameter "1" only.
		System.Func<GameObject> tFind = () => Player.Active().LastOrDefault(_g => _g.GetComponent<Collider>() != null && _g.GetComponent<UIEventListener>() is UIEventListener _l
			&& _l.onClick != null && _l.onClick.GetInvocationList().Any(_d => _d.Method.Name == _handler) && (_param == null || _param.Equals(_l.parameter)));
		//一帧之后才点 (人手点不到刚画出的那一帧)
		Engine.Frame();
		// Waits up to ten seconds for the button to appear, for example after a tab is rebuilt.
		Game.Until(() => tFind() != null, 10f);
		tFind().SendMessage("OnClick");
		Engine.Frame();
	}

	static UWinFriend Friends() { return UI.instance.uMain.uWinFriend; }

	// From the home screen: the ground's ring menu, 社交.
	static void OpenFriends()
	{
		Game.Tap("close_btn");
		Game.Until(() => !UI.instance.uMain.uHomeMenu.isMoving);
		Game.Tap("EHomeScene");
		Game.Until(() => Game.Can("home_btn_shejiao"));
		Game.Tap("home_btn_shejiao");
		// friendlist becomes non-null once the friend data has loaded.
		Game.Until(() => Friends() != null && Friends().friendlist != null);
	}

	[Fact]
	public void J45_ChatSendsAMessageBlocksAPlayerAndShowsTheNotices()
	{
		Game.Run(() =>
		{
			Game.Home();
			//跑马灯与聊天窗的系统公告
			Game.Until(() => Game.Shows("欢迎来到本服, 祝大家游戏愉快！"));
			OpenChat();
			// The chat window repeats the system notice, prefixed by text 282... entry (2, 283) of
			// Lang.
			Assert.True(Game.Shows(Lang.inst().Get(2, 283) + " 欢迎来到本服"));
			Say("今天抽到了五星");
			// The player's own name in brackets marks the sent message.
			Assert.True(Game.Shows("【" + Dt.inst.dPlayerName + "】"));
			UWinChat.UserInfo tUser = TapSpeaker();
			Assert.True(Game.Shows(tUser.name));
			TapButton("pingbi");
			Game.Tap("btnSure");
			Game.Until(() => Game.Shows("已屏蔽成功"));
			//公会页签未开放; 公共页签重建列表, 屏蔽的人的话消失
			TapHandler("TagClick", UWinChat.ChatTagEnum.Sociaty);
			// The guild tab shows entry (2, 282) of Lang and still shows the blocked player's
			// line.
			Assert.True(Game.Shows(Lang.inst().Get(2, 282)) && Game.Shows("我是" + tUser.name));
			TapHandler("TagClick", UWinChat.ChatTagEnum.Common);
			// Rebuilding the common tab drops the blocked player's message.
			Assert.False(Game.Shows("我是" + tUser.name));
			//屏蔽的人的话在列表下次刷新时消失
			Say("还有谁");
			Assert.False(Game.Shows("我是" + tUser.name));
		});
	}

	[Fact]
	public void J45_AnEmptyMessageIsRefusedByTheClientABlankOneByTheServer()
	{
		Game.Run(() =>
		{
			Game.Home();
			OpenChat();
			TapButton("fasong");
			//输入框的提示之外, 又弹出同一句
			Game.Until(() => Player.Look().IndexOf("请输入文字") != Player.Look().LastIndexOf("请输入文字"));
			// The mask stays off, so nothing was sent for an empty input.
			Assert.False(UI.instance.uMain.uWinChat.mSendBtnMask.active);
			//只有空格的: 发出, 服务器不收, 列表里没有它
			Input().value = "   ";
			TapButton("fasong");
			// A blank message is sent, so the mask comes on at once and clears when the refusal
			// arrives.
			Assert.True(UI.instance.uMain.uWinChat.mSendBtnMask.active);
			Game.Until(() => !UI.instance.uMain.uWinChat.mSendBtnMask.active);
			// The refused message must not appear under the player's name.
			Assert.False(Game.Shows("【" + Dt.inst.dPlayerName + "】"));
		});
	}

	[Fact]
	public void J46_AChatCardShowsThePlayersDefenseAndSendsAFriendRequest()
	{
		Game.Run(() =>
		{
			Game.Home();
			OpenChat();
			UWinChat.UserInfo tUser = TapSpeaker();
			TapButton("chakan");
			Game.Until(() => UI.instance.uMain.uWinFriendDef != null);
			//他的防守式神即是他的队长
			Assert.Equal(tUser.leader.ToString(), Dt.inst.dFriendDef.defence);
			//队长的领袖技能
			Assert.True(Game.Shows("领袖技能：" + RDUnit.GetBaseByKindId(tUser.leader).leaderSkill.desc), Player.Look());
			Game.Tap("close_btn");
			Game.Until(() => UI.instance.uMain.uWinFriendDef == null);
			TapButton("haoyoushenqing_2");
			Game.Until(() => Game.Shows(Lang.inst().Get(2, 50)));
		});
	}

	[Fact]
	public void J47_AcceptAnInvitationGiftPointsDeleteAndFindAPlayerByName()
	{
		Game.Run(() =>
		{
			Game.Home();
			OpenFriends();
			// A new player starts with no friends.
			Assert.Empty(Friends().friendlist.ts);
			//本服的老玩家已申请加为好友
			TapHandler("ChangeFriendMenu", "1");
			Game.Until(() => Friends().friendinvite != null && Friends().friendinvite.ts.Count == 1);
			string tName = Friends().friendinvite.ts[0].name;
			TapHandler("AllowFriend");
			Game.Until(() => Friends().friendinvite.ts.Count == 0);
			TapHandler("ChangeFriendMenu", "0");
			Game.Until(() => Game.Shows(tName));
			int tFrd = Dt.inst.dCub.frd;
			TapHandler("GiftFriend");
			// Gifting adds 10 friend points.
			Game.Until(() => Dt.inst.dCub.frd == tFrd + 10);
			TapHandler("DeleteFlagFriend");
			TapHandler("DelFriend");
			Game.Tap("btnSure");
			Game.Until(() => Friends().friendlist.ts.Count == 0);
			//按名字找到他, 再申请
			TapHandler("ChangeFriendMenu", "2");
			Game.Until(() => Friends().friendadd != null);
			//推荐的玩家, 还没有发出的申请
			Assert.True(Friends().friendadd.fs.Count > 0 && Friends().friendadd.ts.Count == 0);
			Input().value = tName;
			TapHandler("SerachPlayer");
			Game.Until(() => Game.Shows("是否添加 " + tName + " 为好友"));
			Game.Tap("btnSure");
			Game.Until(() => Game.Shows("申请已发送"));
			Game.Until(() => Friends().friendadd.ts.Count == 1 && Friends().friendadd.ts[0].name == tName);
		});
	}

	[Fact]
	public void J47_AFullFriendListRefusesAnInvitationAndAnUnknownNameIsNotFound()
	{
		Game.Run(() =>
		{
			// Thirty friends are seeded, so the list is full and accepting an invitation must
			// fail.
			Game.Home(_p => { for (int i = 0; i < 30; i++) _p.friends.Add("gone" + i); });
			OpenFriends();
			TapHandler("ChangeFriendMenu", "1");
			TapHandler("AllowFriend");
			Game.Until(() => Game.Shows("好友已满"));
			TapHandler("ChangeFriendMenu", "2");
			Game.Until(() => Friends().friendadd != null);
			Input().value = "没有这个人";
			TapHandler("SerachPlayer");
			Game.Until(() => Game.Shows("找不到该好友"));
		});
	}

	[Fact]
	public void J48_ClaimingTheWelcomeMailsAttachmentGivesItsItems()
	{
		Game.Run(() =>
		{
			Game.Home();
			Game.Tap("close_btn");
			// The counts before claiming are kept, so the totals after claiming can be compared
			// against them.
			int tGems = Dt.inst.dCub.g, tScrolls = RDBag.GetBagItemNum(20001);
			Game.Tap("home_icon_email");
			Game.Until(() => Game.Shows("欢迎来到本服") && Game.Can("btnGet1"));
			//领一封: 宝箱打开, 显示得到的东西; 再全部领取
			Game.Tap("btnGet1");
			Game.Until(() => Game.Shows("恭喜获得") && Dt.inst.dMailAward.list.Count == 1);
			Game.Tap("btnSure");
			Game.Tap("btnGetAll");
			Game.Until(() => Dt.inst.dMailAward.list.Count == 0 && Game.Shows("恭喜获得"));
			// Both claims together give 100 gems and one item 20001.
			Assert.Equal(tGems + 100, Dt.inst.dCub.g);
			Assert.Equal(tScrolls + 1, RDBag.GetBagItemNum(20001));
		});
	}
}
