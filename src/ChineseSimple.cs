/*
 * Fills the simplified-Chinese text tables of a Lang subclass. The overridden Init builds four
 * integer-keyed string dictionaries and one table of tutorial dialogue. Short shared terms such as
 * currencies, stats, skills, rarities and orbs go into mPublicDic; screen and message text goes
 * into mViewDic; story captions and character names go into mGuideDic; mOtherDic is created empty.
 * Each dialogue line goes through AddGuideData, which packs its portrait ids, text, sound name and
 * display flags into an object array stored in mGuideData under the line's id. These fields are
 * inherited, and mGuideData is not created in this class, so it must already exist when Init
 * reaches its first AddGuideData call.
 */
using System.Collections.Generic;

namespace mivitia.VeldeTor
{
	/// <summary>
	/// 中文简体
	/// </summary>
	public class ChineseSimple : Lang
	{

		/// <summary>
		/// Initializes a new instance of the <see cref="mivitia.VeldeTor.ChineseSimple"/> class.
		/// </summary>
		public ChineseSimple() : base()
		{
		}

		/// <summary>
		/// Init this instance.
		/// </summary>
		protected override void Init ()
		{
			// 公共
			mPublicDic = new Dictionary<int, string> ();
			// Key 1009 is added ahead of the small ids, but Dictionary lookup does not depend on
			// insertion order. Its placeholders start at {1} instead of {0}. If a caller formats
			// it with string.Format, at least four arguments are needed, because an index of 3
			// with fewer arguments throws FormatException. For example, the arguments (x, "A",
			// "B", "C") give "A的滑板鞋,B好用, 确定要C吗?" and the first argument never appears in the
			// result.
			mPublicDic.Add(1009,"{1}的滑板鞋,{2}好用, 确定要{3}吗?");

			// Ids 1 to 8 name the currencies and passes. The same words are also written out as
			// literals in many mViewDic entries, not looked up here, so renaming a currency means
			// editing both tables. For example, 幻神石 at key 1 also appears in view keys 94, 95, 164
			// and 213, and 铜币 at key 2 appears in 204, 211 and 212.
			mPublicDic.Add (1, "幻神石");
			mPublicDic.Add (2, "铜币");
			mPublicDic.Add (3, "友情点");
			mPublicDic.Add (4, "强化石");
			mPublicDic.Add (5, "荣誉");
			mPublicDic.Add(6, "挑战券");
			mPublicDic.Add(7, "月卡");
			mPublicDic.Add(8, "季卡");

			// 属性
			mPublicDic.Add (10, "等级");
			// Attribute names use the 10–19 block. A second, longer set of labels for some of the
			// same stats sits at 71–74, above the skill, rarity, unit, charm and orb blocks. As a
			// result, a short critical-damage label (18) and a full one (71) exist side by side
			// under different keys.
			mPublicDic.Add (11, "体力");
			mPublicDic.Add (12, "攻击");
			mPublicDic.Add (13, "防御");
			mPublicDic.Add (14, "攻速");
			mPublicDic.Add (15, "暴击");
			mPublicDic.Add (16, "抵抗");
			mPublicDic.Add (17, "命中");
			mPublicDic.Add (18, "爆伤");  // 暴击伤害
			mPublicDic.Add (19, "闪避");
			// Keys 71–74 are written next to the attributes even though their numbers are higher
			// than every later block in mPublicDic. Add accepts keys in any order, but each key
			// must be unique across the whole dictionary. Reusing any key already added here, such
			// as 71 or 41, throws ArgumentException while Init is running.
			mPublicDic.Add (71, "暴击伤害");
			mPublicDic.Add (72, "攻击速度");
			mPublicDic.Add (73, "暴击率");
			mPublicDic.Add (74, "吸血");

			// 技能
			mPublicDic.Add (21, "永生");
			// The skill names fill 21 to 30 with ten entries and no gaps. The rarity block starts
			// at 31 right after them, so a new skill cannot be added to this run without moving to
			// a free number elsewhere.
			mPublicDic.Add (22, "猛袭");
			mPublicDic.Add (23, "狂暴");
			mPublicDic.Add (24, "杀戮");
			mPublicDic.Add (25, "迅猛");
			mPublicDic.Add (26, "鹰眼");
			mPublicDic.Add (27, "坚固");
			mPublicDic.Add (28, "抵御");
			mPublicDic.Add (29, "幻影");
			mPublicDic.Add (30, "嗜血");

			// 稀有度
			mPublicDic.Add (31, "普通");
			// The five rarity grades run from 31 (lowest) to 35. Each one is an independent key,
			// and nothing here links one grade to the next.
			mPublicDic.Add (32, "魔法");
			mPublicDic.Add (33, "精良");
			mPublicDic.Add (34, "英雄");
			mPublicDic.Add (35, "史诗");

			// 单位
			mPublicDic.Add (36, "我方");
			mPublicDic.Add (37, "敌方");

			// 技能引用(御守 效果)
			mPublicDic.Add (41, "强韧的"); // 體力
			// The adjectives at 41–47 are seven separate entries. They share no key arithmetic
			// with the skill block at 21–30 in this code: 41 is not 21 plus a fixed offset for
			// every pair, since 44 and 45 carry their own notes.
			mPublicDic.Add (42, "猛烈的"); // 攻撃
			mPublicDic.Add (43, "结实的"); // 防御
			mPublicDic.Add (44, "急速的"); // 狂暴
			mPublicDic.Add (45, "致命的"); // 杀戮
			mPublicDic.Add (46, "精巧的"); // 迅猛
			mPublicDic.Add (47, "抵抗的"); // 抵御

			// 勾玉
			mPublicDic.Add (51, "魔力勾玉");
			// The six orb names occupy 51–56. Their element order is fire, water, wind, light,
			// dark, which differs from the element labels at view keys 341–345, where water comes
			// first.
			mPublicDic.Add (52, "火之勾玉");
			mPublicDic.Add (53, "水之勾玉");
			mPublicDic.Add (54, "风之勾玉");
			mPublicDic.Add (55, "光之勾玉");
			mPublicDic.Add (56, "暗之勾玉");

			// 页面
			mViewDic = new Dictionary<int, string> ();

			// 基本通用
			mViewDic.Add (11, "（礼物最多可保存7天）");
			// From here on, mViewDic keys are grouped loosely by screen in blocks of tens, with
			// gaps between blocks. Add throws ArgumentException on a repeated key, so a new string
			// must use an id that is not taken anywhere in this method, not only within its own
			// block. Out-of-order entries such as 52 after 46, or 275 among the 260s, are valid
			// because only uniqueness matters.
			mViewDic.Add (12, "您当前没有可领取的友情点数，快让您的好友赠送吧！");
			mViewDic.Add (13, "您当前没有礼物可收取！");
			mViewDic.Add (14, "荣誉点");
			mViewDic.Add (15, "[式神]仓库已满，无法继续收取。");
			mViewDic.Add (16, "[御守]仓库已满，无法继续收取。");
			// Keys 21–35 cover the login and server-select screen. This includes the input prompts
			// at 29–31 and the server load labels 23–25 and 35, which are stored as plain words
			// with no placeholders.
			mViewDic.Add (21, "密码");
			mViewDic.Add (22, "QQ(注册)");
			mViewDic.Add (23, "爆满");
			mViewDic.Add (24, "繁忙");
			mViewDic.Add (25, "维护");
			mViewDic.Add (26, "上次登录");
			mViewDic.Add (27, "服务器列表");
			mViewDic.Add (28, "服务器信息");
			mViewDic.Add (29, "得输入名字哦~");
			mViewDic.Add (30, "得输入密码哦~");
			mViewDic.Add (31, "得输入QQ号哦~");
			mViewDic.Add (32, "正在加载数据....");
			mViewDic.Add (33, "正在进入游戏...");
			mViewDic.Add (34, "请输入游戏昵称~~");
			mViewDic.Add (35, "流畅");
			//出售
			mViewDic.Add(41,"确认出售{0}?");
			mViewDic.Add(42,"看起来修行还是不够呢~");
			mViewDic.Add(43,"获得更强大的式神！让通关更加轻松！");
			mViewDic.Add(44,"极品御守让你的式神如虎添翼！");
			mViewDic.Add(45,"升级式神技能，压倒性的输出不是梦！");
			//好友的通知邀请

			mViewDic.Add(46,"是否添加");
			mViewDic.Add(52,"为好友？");
			mViewDic.Add(47,"当前好友数量：");
			// Only key 48 in this group takes an argument. Keys 47 and 51 end with a full-width
			// colon, so any value shown after them is appended, not substituted.
			mViewDic.Add(48,"恭喜您：{0}已发送到收件箱！");
			mViewDic.Add(49,"发送邮箱时发生错误");
			mViewDic.Add(50,"申请成功");
			mViewDic.Add(51,"消耗：");

			//副本的挑战次数和体力
			mViewDic.Add(53,"挑战次数不足");
			mViewDic.Add(54,"体力不足");
			mViewDic.Add (55, "挑战次数：");

			//副本
			mViewDic.Add(56,"当前难度关卡的扫荡开启啦~快去体验吧~");
			// Sweeps are described in two sentences. Key 56 announces that sweeps are open, and
			// key 57 is the refusal shown when the current difficulty is not yet cleared. Neither
			// takes arguments.
			mViewDic.Add(57,"只有打通当前难度副本才可以扫荡哦~亲~");

			// 试炼系统
			mViewDic.Add(61,"阶段奖励");
			mViewDic.Add(62, "当前所在层 ：");
			// This template takes two placeholders separated by a hyphen. Formatted with 3 and 5,
			// it gives "通关 3-5 BOSS奖励". Key 64 next to it is the bare label without the stage
			// range.
			mViewDic.Add(63,"通关 {0}-{1} BOSS奖励");
			mViewDic.Add(64,"BOSS奖励");

			// The leaderboard column headers, from 65 to 69, are fixed text. Keys 70 and 71 are
			// the season labels.
			mViewDic.Add(65,"赛季排名");
			mViewDic.Add(66,"排名");
			mViewDic.Add(67,"玩家名字");
			mViewDic.Add(68,"最高层数");
			mViewDic.Add(69,"到达时间");

			mViewDic.Add(70,"本赛季奖励");
			mViewDic.Add(71,"上次赛季排名");
			mViewDic.Add(72, "只能开启一个奖励包");
			mViewDic.Add(73, "需要点数 ");
			mViewDic.Add(74, "剩余兑换点");
			mViewDic.Add(75, "该宝箱可获得随机道具一件");
			// Keys 76–81 each end in \n. Concatenating them in key order therefore yields one
			// multi-line rules text. The bracketed six-hex-digit codes open colored spans and each
			// [-] closes one, so every opening code must keep its closer. The text's own figures
			// agree: fifteen floors of ten stages is the 150 stages that key 77 states.
			mViewDic.Add(76, "[ffc600]18级（含18级）以上[-]的玩家可参加试炼塔。\n");
 			mViewDic.Add(77, "*试炼塔一共十五层，每层10小关，其中第5、10小关为BOSS关，合计150关。\n");
			mViewDic.Add(78, "*试炼塔[ffc600]每个月刷新[-]一次，试炼塔在每个月重置当天的[ffc600]21：00进行重置[-]。\n");
			mViewDic.Add(79, "*在限制时间内击败每层的对手即可通过该层。\n");
			mViewDic.Add(80, "*试炼塔[ffc600]不可寻求好友的协助[-]\n");
			mViewDic.Add(81, "*每通过[ffc600]5关[-]可领取额外的[ffc600]阶段奖励[-]。\n");
			mViewDic.Add(82, "重置时间");
			mViewDic.Add(83, "个人最高层数：");
			mViewDic.Add(84, "本层守卫者：");
			mViewDic.Add(85, "关卡奖励：");

			// Key 86 takes the floor number as {0}. For example, 12 gives "试炼塔第12层". Key 87 is the
			// bare day unit, used where a count is shown beside it.
			mViewDic.Add(86, "试炼塔第{0}层");
			mViewDic.Add(87, "天");
			mViewDic.Add(88, "历史最高排位");
			mViewDic.Add(89,"试炼塔规则");

			// 通用购买
			mViewDic.Add(91, "购买失败！");
			// Keys 92 and 95 are the shortfall messages. Keys 93 and 94 are confirmations that
			// take the price as {0}. For example, 94 formatted with 60 reads "用60幻神石购买吗？".
			mViewDic.Add(92, "荣誉值不足");
			mViewDic.Add(93, "用{0}荣誉购买吗？");
			mViewDic.Add(94, "用{0}幻神石购买吗？");
			mViewDic.Add(95, "幻神石不足");
			// This template uses two placeholders, a day span and a count. Formatted with 7 and 3,
			// it gives "7天限购3次". Key 98 is the single-day form with only {0}, and key 97 is the
			// bare count unit.
			mViewDic.Add(96, "{0}天限购{1}次");
			mViewDic.Add(97, "次");
			mViewDic.Add(98, "本日限购{0}次");
			mViewDic.Add(99, "不足1天");

			// Key 101 takes the remaining days as {0}. For example, 5 gives "还剩5天". Key 99 is a
			// fixed phrase for a remainder below one day and takes no argument.
			mViewDic.Add(101, "还剩{0}天");
			mViewDic.Add(102, "购买次数不足");
			mViewDic.Add(103, "幻神石不够啦！还想要更多！");

			// 技能升级
			mViewDic.Add(111, "除领袖技能外，其他技能上限为7级。");
			mViewDic.Add(112, "每次升级时会随机提升任意技能的等级。");
			mViewDic.Add(113, "升级费用");
			// Starting here, many entries build their text by concatenating CommonDefine constants
			// into the literal. The stored string is therefore whatever those constants hold when
			// Init runs. These joins are ordinary string concatenation and not formatting
			// placeholders, so the caller passes no argument for the constant's part.
			mViewDic.Add(114, "未选择需要升级的" + CommonDefine.NAME_PARTNER + "！");
			mViewDic.Add(115, "未选择需要升级" + CommonDefine.NAME_PARTNER + "技能的材料！");
			mViewDic.Add(116, "[ffff00]" + CommonDefine.NAME_COIN + "[-]不足！");
			mViewDic.Add(117, "暂无可选材料");

			// 强化
			mViewDic.Add(121, "经验值");
			mViewDic.Add(122, "等   级");
			mViewDic.Add(123, "攻   击");
			mViewDic.Add(124, "体   力");
			mViewDic.Add(125, "防   御");
			// The \n splits this entry into two display lines. The first line is inside a colored
			// span and the second is plain text.
			mViewDic.Add(126, "[ffff00]突破进化限制的道具[-]\n可在荣誉商店中购买");
			mViewDic.Add(127, "强化费用");
			mViewDic.Add(128, "选择需要强化的" + CommonDefine.NAME_PARTNER);
			mViewDic.Add(129, "缺少材料"+CommonDefine.NAME_PARTNER);
			// Key 131 mixes a concatenated constant with a literal "100%". The percent sign is
			// plain text and does not affect formatting. The message warns that evolution points
			// above the full bar are discarded.
			mViewDic.Add(131, "本次强化" + CommonDefine.NAME_PARTNER + "的结果，将导致进化槽的增长超过100%，溢出部分的进化点将无法保留，是否继续？");
			mViewDic.Add(132, "本次进化不吞噬" + CommonDefine.NAME_PARTNER + "，只消耗[ffff00]进化材料[-]，进化点清零，确认进化？");
			mViewDic.Add(133, "[ffff00]进化度[-]不足！");
			mViewDic.Add(134, "[ffff00]进化材料[-]不足！");
			mViewDic.Add(135, "被吞噬"+CommonDefine.NAME_PARTNER+"含高星级"+CommonDefine.NAME_PARTNER+"，是否确认强化？");
			// Keys 136 and 138 begin with the concatenated constant itself, not with literal text.
			// An empty constant would therefore leave the sentence starting at its first Chinese
			// character.
			mViewDic.Add(136, CommonDefine.NAME_PARTNER + "已经达到最大等级，强化不会再获得经验，确定要强化吗？");
			mViewDic.Add(137, "技能升级条件");
			mViewDic.Add(138, CommonDefine.NAME_PARTNER + "吃掉其他同名" + CommonDefine.NAME_PARTNER + "或温泉馒头后可随机使一个技能等级+1");

			// 召唤
			mViewDic.Add(141, "您丫真无聊,[FF99FF]到底召不召[-]?");
			// Key 141 shares its opening words with key 479. The two texts differ only in what
			// follows the colored span, and each has its own key.
			mViewDic.Add(142, "救世主之证");
			mViewDic.Add(143, "必获3星或以上" + CommonDefine.NAME_PARTNER);
			mViewDic.Add(144, "星");
			mViewDic.Add(145, "持有");
			mViewDic.Add(146, "神秘召唤");
			mViewDic.Add(147, "友情召唤");
			mViewDic.Add(148, "免费");
			mViewDic.Add(149, "距离下次免费召唤");
			mViewDic.Add(151, "可立即进行召唤：");
			mViewDic.Add(152, "可以召唤：");
			// This template takes four placeholders: a cost shown inside a colored span, a
			// currency name, and a star range written as {2}~{3}. Formatted with (300, "幻神石", 3,
			// 5), it gives "花费[ffff00]300[-]幻神石可以召唤3~5星同伴，是否召唤？".
			mViewDic.Add(153, "花费[ffff00]{0}[-]{1}可以召唤{2}~{3}星同伴，是否召唤？");
			mViewDic.Add(154, "[ffff00]{0}[-]不足！");
			mViewDic.Add(155, "[ffff00]召唤书[-]不足！");
			mViewDic.Add(156, "[ffff00]唤神门[-] 完成任意三次战斗后开启！");
			// Keys 157–159 are bare hour, minute and second units for building a countdown. Key
			// 162 takes the number of free summons as {0}.
			mViewDic.Add(157, "小时");
			mViewDic.Add(158, "分");
			mViewDic.Add(159, "秒");
			mViewDic.Add(161, "（免费/次)");
			mViewDic.Add(162, "(免费{0}次)");

			mViewDic.Add(163,"开始摇奖吗？");
			// The text here is the same as key 95. The two keys are independent entries, so
			// changing one leaves the other unchanged.
			mViewDic.Add(164,"幻神石不足");

			mViewDic.Add(165,"距下次免费许愿还需：");

			// 战斗
			mViewDic.Add(166,"花费");

			// 竞技场
			mViewDic.Add(171, "竞技场");
			mViewDic.Add(172, "无");
			mViewDic.Add(173, "材料怪不能上阵哦~");
			mViewDic.Add(174, "阵容已满哦~");
			mViewDic.Add(175, "远");
			mViewDic.Add(176, "近");

			// 战斗
			mViewDic.Add(177, "援助" + CommonDefine.NAME_PARTNER);
			mViewDic.Add(178, CommonDefine.NAME_LEADER + "技能:");
			mViewDic.Add(179, "邀请好友协助获取友情值");
			mViewDic.Add(181, "测试副本1W");
			mViewDic.Add(182, "测试副本10W");
			mViewDic.Add(183, "在战斗中邀请好友帮助吧!");
			mViewDic.Add(184, "当前战斗中无法得到好友的帮助!");
			// Key 185 has the streak count 2 written into the text and takes only the reward as
			// {0}. Key 186 takes the count as {0} and moves the reward to {1}. For example, 186
			// with (3, "铜币") gives "[00ff00]3连胜时铜币[-]追加获得". Key 832 stores the same text as 186
			// under a different key.
			mViewDic.Add (185, "[00ff00]2连胜时{0}[-]追加获得");
			mViewDic.Add (186, "[00ff00]{0}连胜时{1}[-]追加获得");
			mViewDic.Add(187, "对手没有防守阵容，无法决斗。");
			mViewDic.Add(188, "战斗组错误。");
			mViewDic.Add(189, "关卡错误！");


			mViewDic.Add(191,"至少选择一个" + CommonDefine.NAME_PARTNER);
			mViewDic.Add(192,"体力不足, 快去商店看看吧~");
			mViewDic.Add(193,"选择\n上阵");
			mViewDic.Add(194,"敌人很强大，队友还有空缺，可以召唤新的" + CommonDefine.NAME_PARTNER + "，是否继续？");

			// 强化
			mViewDic.Add(201,"[ffff00]" + CommonDefine.NAME_PARTNER + "[-]仓库已满，将无法继续获得新的" + CommonDefine.NAME_PARTNER + "，是否继续？");
			mViewDic.Add(202,"[ffff00]{0}[-]" + CommonDefine.NAME_GUARDIAN + "仓库已满，无法继续获得同类" + CommonDefine.NAME_GUARDIAN + "，是否继续？");
			mViewDic.Add(203, "可装备提升"+CommonDefine.NAME_PARTNER+"实力。");
			// This template takes the price as {0} inside a colored span, followed by a literal
			// currency word. Key 227 below repeats it with one extra space after the colon, and
			// each key keeps its own spacing.
			mViewDic.Add(204,"出售价格：[f0ff00]{0}[-] 铜币");
			mViewDic.Add(205,"恭喜获得新道具!!!");
			mViewDic.Add(206,"恭喜获得");
			mViewDic.Add(207, "持有"+CommonDefine.NAME_PARTNER+"数量");
			mViewDic.Add(208,"确定扩大" + CommonDefine.NAME_PARTNER + "栏吗？");
			mViewDic.Add(209,"栏");
			// Keys 211 and 213 are the same question with two currencies, and each takes the cost
			// as {0}. Keys 315 and 316 repeat that pairing with colored spans.
			mViewDic.Add(211,"要使用{0}铜币来进行扩大吗？");
			mViewDic.Add(212,"铜币不足");
			mViewDic.Add(213,"要使用{0}幻神石来进行扩大吗？");

			// The unit role labels are 214–218 plus 222. Key 219 sits between them, and key 221 is
			// an unrelated line, so the roles do not form one continuous run of keys.
			mViewDic.Add (214, "材料型");
			mViewDic.Add (215, "攻击型");
			mViewDic.Add (216, "体力型");
			mViewDic.Add (217, "辅助型");
			mViewDic.Add (218, "防御型");
			mViewDic.Add (219, "灵力消耗：");
			mViewDic.Add (221, "我们立即前往珊瑚所在的区域吧");
			mViewDic.Add (222, "治疗型");

			mViewDic.Add(223,"点击可以查看在战斗中可获得的道具或" + CommonDefine.NAME_PARTNER + "。");
			mViewDic.Add(224,"点击可以打开游戏设置菜单。");
			mViewDic.Add (225, "点击“图鉴”按钮可以查看全部" + CommonDefine.NAME_PARTNER + "的信息哦");
			mViewDic.Add (226, "点击自动战斗按钮可以让"+CommonDefine.NAME_PARTNER+ "自动释放技能");

			mViewDic.Add (227, "出售价格： [f0ff00]{0}[-] 铜币");

			// 副本
			mViewDic.Add (231, "欢迎来到");
			mViewDic.Add (232, "亲~明天再来噢~");
			mViewDic.Add (233, "首次过关奖励");
			mViewDic.Add (234, "通关奖励");
			mViewDic.Add (235, "关卡掉落");
			mViewDic.Add (236, "件套");
			mViewDic.Add (237, "奖励已发送至邮箱，请注意查收！");
			mViewDic.Add (238, "剩余挑战次数：");


			// Key 241 places a building name constant between two literals, and key 244 colors its
			// {0} cost. For example, 244 with 10 gives "要消耗[ffff00] 10 [-]幻神石来摇取大量铜币吗？". The
			// spaces inside the span are kept.
			mViewDic.Add (241, "点击"+CommonDefine.NAME_BUILDING_OPERATION_MONEY+"获得大量铜币！");
			mViewDic.Add (242, "今日次数已用完。！");
			mViewDic.Add (243, "明天再来吧,喵~");
			mViewDic.Add (244, "要消耗[ffff00] {0} [-]幻神石来摇取大量铜币吗？！");

			mViewDic.Add (245, "幻神石收集");
			// The run of spaces inside the parentheses belongs to the stored string. Trimming or
			// shortening it changes the width the text occupies on screen.
			mViewDic.Add (246, "个/小时(剩余时间            )");
			mViewDic.Add (247, "最大储存");
			mViewDic.Add (248, "个");
			mViewDic.Add (249, "铜币收集");

			// 建筑开启
			mViewDic.Add (251, "人物等级达到[ffff00] {0} [-]级开启！");
			mViewDic.Add (252, "幻之渊开启");

			// 交友
			mViewDic.Add (261, "玩家昵称");
			mViewDic.Add (262, "工会信息");
			mViewDic.Add (263, "工会成员");
			mViewDic.Add (264, "最近登录：");
			mViewDic.Add (265, "[FFFF00]{0}[-]名奖励");
			// Key 275 is written among the 260s but is a normal key. Its place in the source
			// affects neither lookup nor the keys around it. It takes the friend name as {0}.
			mViewDic.Add (275, "是否从好友列表中删除{0}");

			mViewDic.Add (266, "Lv.9 惊抓抓小老师"); // 好友
			mViewDic.Add (267, "最近登录：1小时前");
			mViewDic.Add (268, "需要输入昵称,才好查找~"); // 需要输入昵称,才好查找~
			mViewDic.Add (269, "是否添加 {0} 为好友");
			mViewDic.Add (271, "找不到该好友");
			mViewDic.Add (272, "请添加好友！");
			mViewDic.Add (273, "收到的邀请：");

			// 公告
			mViewDic.Add (281, "请输入文字");  // 请输入文字

			//商店
			mViewDic.Add (282, "敬请期待！");   //敬请期待

			// The brackets are full-width characters, and the value ends with a trailing space.
			// The space is part of the text, so anything appended to it starts one space later.
			mViewDic.Add (283, "【通知】 ");


			//排位赛称号
			mViewDic.Add (284, "传奇");
			mViewDic.Add (285, "守护者");
			mViewDic.Add (286, "征服者");
			mViewDic.Add (287, "终结者");
			mViewDic.Add (288, "挑战者");


			//屏蔽玩家提示文字
			mViewDic.Add (289, "要暂时屏蔽此玩家吗？\n（重新登录游戏时，自动解除）");
			mViewDic.Add (291, "已屏蔽成功。");
			//合成

			mViewDic.Add (301, "只有初级或中级勾玉可以合成。");
			mViewDic.Add (302, "勾玉不足");
			mViewDic.Add (303, "是否确定要合成？");

			mViewDic.Add (311, "距下次刷新商品还需：");
			// Key 312 writes the refresh price as a literal 8 inside a colored span instead of
			// {0}. A different price therefore needs a text change here. Key 706 expresses a
			// catalog refresh cost through {0}.
			mViewDic.Add (312,"要使用[ffff00]8[-]幻神石刷新目录吗");
			mViewDic.Add (313, "不足！");
			// Key 314 takes an amount and a currency name. Formatted with (50, "荣誉"), it gives
			// "用[ffff00]50[-]荣誉购买吗？". Key 317 colors only its level number {0}.
			mViewDic.Add (314, "用[ffff00]{0}[-]{1}购买吗？");
			mViewDic.Add (315, "要使用[ffff00] {0} [-]个铜币增加栏位吗？");
			mViewDic.Add (316, "要使用[ffff00] {0} [-]个幻神石增加栏位吗？");
			mViewDic.Add (317, "[ffff00]居酒屋[-] 人物等级到达[ffff00]{0}[-]级开启！");

			// The profile labels run from 321 to 329 and then jump to 331 for the last one. Each
			// ends with a full-width colon, so values are shown after them, not inside them.
			mViewDic.Add (321, "英文名：");
			mViewDic.Add (322, "日文名：");
			mViewDic.Add (323, "生日：");
			mViewDic.Add (324, "星座：");
			mViewDic.Add (325, "血型：");
			mViewDic.Add (326, "瞳色：");
			mViewDic.Add (327, "身高：");
			mViewDic.Add (328, "发色：");
			mViewDic.Add (329, "偶像：");
			mViewDic.Add (331, "害怕的东西：");


			// Keys 332–334 are the three refusal reasons for releasing a unit, built from the same
			// concatenated constant. Key 335 combines a {0} price with two concatenations of that
			// constant.
			mViewDic.Add (332, "该" + CommonDefine.NAME_PARTNER + "是主要" + CommonDefine.NAME_PARTNER + "无法解除召唤");
			mViewDic.Add (333, "该" + CommonDefine.NAME_PARTNER + "处于锁定状态无法解除召唤");
			mViewDic.Add (334, "该" + CommonDefine.NAME_PARTNER + "处于防御状态无法解除召唤");
			mViewDic.Add (335, "是否以[ffff00]{0}[-]铜币的价格出售" + CommonDefine.NAME_PARTNER + "？（该" + CommonDefine.NAME_PARTNER + "会永久消失）");
			mViewDic.Add (336, "设置主要" + CommonDefine.NAME_PARTNER);
			mViewDic.Add (337, "锁定" + CommonDefine.NAME_PARTNER);

			// The element labels are stored in the order water, fire, wind, light, dark. The orb
			// names at public keys 52–56 are stored in the order fire, water, wind, light, dark.
			// The same offset therefore does not reach the same element in both: 341 is water,
			// while 52 is fire.
			mViewDic.Add (341, "水");
			mViewDic.Add (342, "火");
			mViewDic.Add (343, "风");
			mViewDic.Add (344, "光");
			mViewDic.Add (345, "暗");
			mViewDic.Add (346, "远程");
			mViewDic.Add (347, "近战");
			mViewDic.Add (348, "秒/次");

			// Key 351 starts with the star unit and has no number, so a star count must be placed
			// in front of it. Key 349 is a complete label.
			mViewDic.Add (349, "觉醒开启");
			mViewDic.Add (351, "星开启");
			mViewDic.Add (352, "觉醒技能");
			mViewDic.Add (353, "队长技能");
			mViewDic.Add (354, "消耗：");
			mViewDic.Add (355, "觉醒所需勾玉不足");
			mViewDic.Add (356, "觉醒失败");

			// Keys 357, 358 and 359 describe what awakening grants. Keys 382 and 383 say nearly
			// the same things again under different keys.
			mViewDic.Add (357, "基本能力值大幅增加");
			mViewDic.Add (358, "将变身为有着固有名称的" + CommonDefine.NAME_PARTNER);
			mViewDic.Add (359, "获得技能");
			mViewDic.Add (361, "觉醒后无新技能");
			mViewDic.Add (362, "觉醒完成");
			mViewDic.Add (363, "无法觉醒");

			mViewDic.Add (364, "强化顺序");
			mViewDic.Add (365, "进化顺序");
			mViewDic.Add (366, "属性");
			mViewDic.Add (367, "最近使用");
			// The sentence states the one-to-six numbering from the guide dialogue at 259. Key 369
			// holds just the suffix that follows such a number.
			mViewDic.Add (368, "按照关卡的顺序，依次掉落1~6号" + CommonDefine.NAME_GUARDIAN +"。");
			mViewDic.Add (369, "号" + CommonDefine.NAME_GUARDIAN);
			mViewDic.Add (370, "小贴士");
			// The spirit cost is colored and passed as {0}. For example, 2 gives "战斗中释放该技能,需要消耗:
			// [FF9933]2[-] 灵力值".
			mViewDic.Add (371, "战斗中释放该技能,需要消耗: [FF9933]{0}[-] 灵力值");

			mViewDic.Add (381, "觉醒");
			mViewDic.Add (382, "大幅提升基础属性");
			mViewDic.Add (383, "觉醒后变为固有名称的"+CommonDefine.NAME_PARTNER);
			// 属性
			mViewDic.Add (391, "等  级");
			// Keys 391–395 repeat the labels at 122–125 with two spaces between characters instead
			// of three. They also add 392 for star rank, so the two blocks are not
			// interchangeable.
			mViewDic.Add (392, "星  级");
			mViewDic.Add (393, "攻  击");
			mViewDic.Add (394, "体  力");
			mViewDic.Add (395, "防  御");
			mViewDic.Add(396, "进化费用");
			mViewDic.Add(397, "未选择需要进化的" + CommonDefine.NAME_PARTNER + "！");
			mViewDic.Add(398, "材料"+ CommonDefine.NAME_PARTNER + "不满足！");
			// 进化
			mViewDic.Add(399, "进化费用");
			mViewDic.Add(401, "本次进化吞噬" + CommonDefine.NAME_PARTNER + "，确认进化？");
			mViewDic.Add(402, "当前" + CommonDefine.NAME_PARTNER + "已经达到最大星级!! {0}星!!!");
			// Key 402 takes the maximum star count as {0}. Key 403 takes the current and required
			// levels. For example, 403 with (15, 30) gives a text ending in "Lv.15/Lv.30".
			mViewDic.Add(403, CommonDefine.NAME_PARTNER + "满级才能进化! 这货才Lv.{0}/Lv.{1}");
			mViewDic.Add(404, "材料"+ CommonDefine.NAME_PARTNER + ",哼哼!");
			mViewDic.Add(405, "进化费用");
			mViewDic.Add(406, "进化费用");
			mViewDic.Add(407, "进化条件");
			mViewDic.Add(408, CommonDefine.NAME_PARTNER + "满级后吃掉若干数量的同星级" + CommonDefine.NAME_PARTNER + "可进化，进化后星级+1");

			// 融合
			mViewDic.Add(411, "融合费用");
			mViewDic.Add(412, "请确定希望用来融合的" + CommonDefine.NAME_PARTNER);
			mViewDic.Add(413, "融合条件" + CommonDefine.NAME_PARTNER + "不满足");
			mViewDic.Add(414, "确定要融合所选" + CommonDefine.NAME_PARTNER + "么？");
			mViewDic.Add(415, "没有符合融合要求的" + CommonDefine.NAME_PARTNER +"！");
			// Key 416 concatenates the unit constant twice. Keys 412–415 each use it once, and
			// none of these entries takes a formatting argument.
			mViewDic.Add(416, "有多个符合要求的"+CommonDefine.NAME_PARTNER+"，请选择参与融合的"+CommonDefine.NAME_PARTNER);
			mViewDic.Add(417, "进化费用");
			mViewDic.Add(418, "进化费用");

			// 拆解&兑换
			mViewDic.Add(421, "拆解获得");
			mViewDic.Add(422, "拆解列表");
			mViewDic.Add(423, "兑换列表");
			// The trailing spaces in 424 and 429 belong to the stored text and leave room after
			// the label.
			mViewDic.Add(424, "剩余：       ");
			mViewDic.Add(425, "请选择要兑换的物品！");
			mViewDic.Add(426, "确定要兑换所选物品吗？");
			mViewDic.Add(427, "道具不足！");
			mViewDic.Add(428, "剩余刷新次数：");
			mViewDic.Add(429, "拆解费用      ");
			mViewDic.Add(431, "请选择要拆解的" + CommonDefine.NAME_PARTNER +"！");
			mViewDic.Add(432, "确定要拆解所选" + CommonDefine.NAME_PARTNER + "么？");
			mViewDic.Add(433, "栏位已满");

			// 御守
			mViewDic.Add(441, "套装属性");
			// Key 442 takes a price as {0} inside a colored span. Keys 453–455 below each take a
			// removal cost the same way.
			mViewDic.Add(442, "要以[ffff00]{0}[-]个铜币价格进行出售吗？");
			mViewDic.Add(443, "请选择"+ CommonDefine.NAME_GUARDIAN +"。");
			mViewDic.Add(444, "强化成功时");
			mViewDic.Add(445, "[ffff00]提高"+ CommonDefine.NAME_GUARDIAN + "强化率[-]\n掉落信息：地狱难度副本");
			mViewDic.Add(446, "即将出现追加属性!");
			mViewDic.Add(447, "即将强化追加属性");
			mViewDic.Add(448, "强化石不足，无法使用。");
			mViewDic.Add(449, "已达到最大等级");
			// The \n moves the binding note onto a second line. Key 494 asks the question again
			// for the case where a charm is already set and would be lost.
			mViewDic.Add(451, "要镶嵌"+CommonDefine.NAME_GUARDIAN+"吗?\n(镶嵌后将绑定)");
			mViewDic.Add(452, "已镶嵌的"+CommonDefine.NAME_GUARDIAN+"将消失，是否镶嵌?");
			mViewDic.Add(453, "要以[ffff00]{0}[-]个铜币解除" + CommonDefine.NAME_GUARDIAN + "吗？");
			// Keys 453, 454 and 455 hold identical text under three keys. Key 456 stores the charm
			// constant by itself.
			mViewDic.Add(454, "要以[ffff00]{0}[-]个铜币解除" + CommonDefine.NAME_GUARDIAN + "吗？");
			mViewDic.Add(455, "要以[ffff00]{0}[-]个铜币解除" + CommonDefine.NAME_GUARDIAN + "吗？");
			mViewDic.Add(456, CommonDefine.NAME_GUARDIAN);


			mViewDic.Add(461,"<点击屏幕继续>");

			mViewDic.Add(471,"通关奖励");
			// Keys 472–474 each start with a space, so they can be appended directly to another
			// label. Keys 476–478 are the same difficulty names without spaces or parentheses.
			mViewDic.Add (472, " (普通难度)");
			mViewDic.Add (473, " (困难难度)");
			mViewDic.Add (474, " (地狱难度)");
			mViewDic.Add(475,"掉落信息");
			mViewDic.Add(476,"普通");
			mViewDic.Add(477,"困难");
			mViewDic.Add(478,"地狱");
			mViewDic.Add(479,"您丫真无聊,快去[FF99FF]闯关[-]吧");

			// 灵根召唤机关岛
			mViewDic.Add(481, "哼! 哼哼!");
			mViewDic.Add(482, "想要我的宝藏吗？");
			mViewDic.Add(483,"体力不足, 快去商店看看吧~");
			mViewDic.Add(484,"尚未解锁难度。");

			// 开服
			mViewDic.Add(491,"开服第    天");

			// 头像
			mViewDic.Add(501, "已是当前头像，请选择其他头像。");

			// 设置
			mViewDic.Add(502, "效果音");
			mViewDic.Add(503, "背景音");
			mViewDic.Add(504, "BOSS出场动画");
			mViewDic.Add(505, "是否要切换账号？");
			mViewDic.Add(506, "重新登陆");
			mViewDic.Add(507, "客服 : support@service.example");

			// 改名字
			mViewDic.Add(508, "昵称: ");
			mViewDic.Add(509, "请输入角色昵称");
			// The cost 50 is written into the text, not passed as a placeholder. Keys 508 and 512
			// are identical label texts under separate keys.
			mViewDic.Add(511, "需要花费： 50");
			mViewDic.Add(512, "昵称: ");

			// 领袖技能
			mViewDic.Add(521, "至少选择一个"+CommonDefine.NAME_PARTNER);
			// Keys 522, 523, 532 and 533 all begin with the leader constant. Keys 523, 532 and 533
			// produce the same text.
			mViewDic.Add(522, CommonDefine.NAME_LEADER+"技能：无");
			mViewDic.Add(523, CommonDefine.NAME_LEADER+"技能");
			mViewDic.Add (524, "请布置防御阵容！！！");


			// 活动
			mViewDic.Add(531, "在生日当日的每场战斗中获得被动增益效果：");
			mViewDic.Add(532, CommonDefine.NAME_LEADER+"技能");
			mViewDic.Add(533, CommonDefine.NAME_LEADER+"技能");

			// 网络
			mViewDic.Add(541, "返值异常:"); // ret
			mViewDic.Add(542, "通讯异常:");
			mViewDic.Add (543, "赠送了 " + CommonDefine.NAME_GOD_STONE);
			// Keys 544 and 545 are fixed success messages. Keys 541 and 542 end with a colon, so a
			// detail is appended after them.
			mViewDic.Add (544, "兑换成功");
			mViewDic.Add (545, "领取成功");
			mViewDic.Add (546, "战斗结果异常");
			// Loading
			mViewDic.Add (561, "正在加载资源...");
			mViewDic.Add (562, "正在配置资源...");
			mViewDic.Add (563, "首次进入游戏加载时间会稍长，请您耐心等待。[FF9933](不消耗流量)[-]");
			mViewDic.Add (564, "正在下载:");
			mViewDic.Add (565, "正在加载:");
			mViewDic.Add (566, "场景");
			mViewDic.Add (567, "模型");
			mViewDic.Add (568, "声音");
			mViewDic.Add (569, "特效");
			mViewDic.Add (571, "其他");

			// 新手对话
			mViewDic.Add (581,"充值(充值;VIP)");
			// Keys 582–589 name the same eight regions, in the same order, as guide keys 50–57. So
			// 582 and guide key 50 refer to the same place.
			mViewDic.Add (582,"调查【遗忘港】地区");
			mViewDic.Add (583,"调查【里-富士】地区");
			mViewDic.Add (584,"调查【幻天守阁】地区");
			mViewDic.Add (585,"调查【圣太子宫】地区");
			mViewDic.Add (586,"调查【三途川】地区");
			mViewDic.Add (587,"调查【世界树】地区");
			mViewDic.Add (588,"调查【大漩涡】地区");
			mViewDic.Add (589,"调查【战舰之上】地区");
			mViewDic.Add (591,"点击开启【竞技场】");
			// Each 'tap to open' entry is followed by one starting with 级, which needs the level
			// number put in front of it. The pairs are 591/592 through 597/598, then 599/601
			// (skipping 600), 602/603 and 604/605.
			mViewDic.Add (592,"级开启【竞技场】建筑");
			mViewDic.Add (593,"点击开启【居酒屋】");
			mViewDic.Add (594,"级开启【居酒屋】建筑");
			mViewDic.Add (595,"点击开启【许愿池】");
			mViewDic.Add (596,"级开启【许愿池】建筑");
			mViewDic.Add (597,"点击开启【地下城】");
			mViewDic.Add (598,"级开启【地下城】建筑");
			mViewDic.Add (599,"点击开启【御神坛】");
			mViewDic.Add (601,"级开启【御神坛】建筑");
			mViewDic.Add (602,"点击开启【试炼塔】");
			mViewDic.Add (603,"级开启【试炼塔】建筑");
			mViewDic.Add (604,"点击开启【红石矿脉】");
			mViewDic.Add (605,"级开启【红石矿脉】建筑");
			mViewDic.Add (606,"新副本敬请期待，后续更精彩！");


			// This template takes an amount and an item name. Formatted with (10, "挑战券"), it gives
			// "确定要购买 10 挑战券吗？". The spaces around {0} are kept.
			mViewDic.Add (610,"确定要购买 {0} {1}吗？");
			mViewDic.Add (611, "每日登录可领取 {0} " + CommonDefine.NAME_GOD_STONE);
			mViewDic.Add (612, "另赠送 {0} " + CommonDefine.NAME_GOD_STONE + "，限首充");
			mViewDic.Add (613, "再充值{0}金额就可以成为");
			// Key 614 has the level 20 written into the text, and only the amount is {0}. Key 613
			// is the same opening without the level alternative.
			mViewDic.Add (614,"再充值{0}或者达到20级就可以成为");

			mViewDic.Add(620,"活动时间");
			mViewDic.Add(621,"活动奖励");
			mViewDic.Add(622,"活动内容");


			//VIP
			mViewDic.Add(630,"累计充值 {0} " + CommonDefine.NAME_GOD_STONE + "即可获得该等级特权");

			// Each VIP perk line starts with a bullet character and colors a single {0}. Keys 637
			// and 639 end with a literal percent sign after the span, so the caller passes the
			// bare number. For example, 20 gives "[ffff00]20[-] %".
			mViewDic.Add(631,"•每日可购买体力 [ffff00]{0}[-] 次");
			mViewDic.Add(632,"•每日" + CommonDefine.NAME_BUILDING_OPERATION_MONEY + "可使用 [ffff00]{0}[-] 次");
			mViewDic.Add(633,"•每日副本关卡可挑战 [ffff00]{0}[-] 次");
			mViewDic.Add(634,"•每日" + CommonDefine.NAME_BUILDING_DUNGEON + "可挑战 [ffff00]{0}[-] 次");
			mViewDic.Add(635,"•活动" + CommonDefine.NAME_BUILDING_DUNGEON + "可挑战 [ffff00]{0}[-] 次");
			mViewDic.Add(636,"•每日可免费许愿 [ffff00]{0}[-] 次");
			mViewDic.Add(637,"•" + CommonDefine.NAME_BUILDING_REDORE + "的" + CommonDefine.NAME_GOD_STONE + "补充速度提高 [ffff00]{0}[-] %");
			mViewDic.Add (638, "•" + CommonDefine.NAME_BUILDING_REDORE + "的" + CommonDefine.NAME_GOD_STONE + "收取量 [ffff00]{0}[-]");
			mViewDic.Add(639,"•" + CommonDefine.NAME_BUILDING_TREASURESHIP + "的"+CommonDefine.NAME_GALLEON_COINS+"补充速度提高 [ffff00]{0}[-] %");
			mViewDic.Add (640, "•" + CommonDefine.NAME_BUILDING_TREASURESHIP + "的"+CommonDefine.NAME_GALLEON_COINS+"收取量 [ffff00]{0}[-]");
			mViewDic.Add(641,"•每日御神坛可刷新 [ffff00]{0}[-] 次");
			mViewDic.Add(642,"•每日御守宝箱可购买 [ffff00]{0}[-] 次");
			mViewDic.Add (643, "超值礼包");
			mViewDic.Add (644, "原价");
			mViewDic.Add (645, "现价");
			mViewDic.Add (646, "可购买");
			mViewDic.Add (647, "已购买");
			mViewDic.Add (648, "是否确认购买”{0}“？");
			mViewDic.Add(649,"•每日巫女之泪可购买 [ffff00]{0}[-] 次");

			// 活动
			mViewDic.Add(660,"签到福利");
			mViewDic.Add(661,"神之召唤");
			mViewDic.Add(662,"冲级福利");
			mViewDic.Add(663,"兑换礼包");
			mViewDic.Add(664,"月卡福利");
			mViewDic.Add(665,"首充礼包");
			mViewDic.Add(666,CommonDefine.NAME_ACT_FUND);
			mViewDic.Add (667, "（{0}天后初始化）");
			mViewDic.Add (668, "{0} 月 份");
			mViewDic.Add (669, "距离领取还有：");
			mViewDic.Add(670,"请在下方输入兑换码内容。");
			mViewDic.Add(671,"请输入兑换码");
			// Only {0} in key 672 is filled by formatting. The long blank runs after 购买 and 获得 are
			// stored text and take no argument.
			mViewDic.Add (672, "购买        ，\n可立即获得          " + CommonDefine.NAME_GOD_STONE + "\n以后{0}天，\n每日额外获得          " + CommonDefine.NAME_GOD_STONE);
			mViewDic.Add(673, "月卡");
			// The dollar sign is literal and has no meaning to string.Format. Formatted with 4.99,
			// this reads "US $4.99".
			mViewDic.Add(674,"US ${0}");
			mViewDic.Add(675,"十倍返还");
			// Key 676 takes two amounts, one colored green and the other gold. Key 677 takes the
			// required and current VIP levels, so (3, 1) shows VIP3 as needed and VIP1 as current.
			mViewDic.Add(676,"[00ff00]{0}[-] " + CommonDefine.NAME_GOD_STONE + "购买" + CommonDefine.NAME_ACT_FUND + "\n总计可获得[fff000] {1}[-]" + CommonDefine.NAME_GOD_STONE);
			mViewDic.Add(677,"需达到[f39800]VIP{0}[-]方可购买\n当前VIP等级：VIP{1}");
			mViewDic.Add(678,"确认花费[ffff00]{0}[-]" + CommonDefine.NAME_GOD_STONE + "购买吗？");

			// 分享
			mViewDic.Add (679, "分享给更多的小伙伴们，让大家一起来遗忘者之乡冒险吧！\n还有              等你拿哟~");
			mViewDic.Add (680, "丰富奖励");
			mViewDic.Add (681, "奖励：");
			mViewDic.Add (682, "分享有礼");
			mViewDic.Add (683, "剩余：{0} 天");

			mViewDic.Add (691, "再等会了亲！" + CommonDefine.NAME_GOD_STONE + "还未到领取时间哦！");
			mViewDic.Add (692, "再等会了亲！" + CommonDefine.NAME_COIN + "还未到领取时间哦！");

			// 邮件
			mViewDic.Add (701, "您有可领取的奖励");
			mViewDic.Add (702, "类型");

			// ConfirmAlert
			mViewDic.Add (703, "确认花费[ffff00] {0}[-]      吗？");
			mViewDic.Add (704, "确认花费[ffff00] {0}[-]      进行购买吗？");
			mViewDic.Add (705, "要消耗[ffff00] {0}[-]      来摇取大量    吗？");
			mViewDic.Add (706, "要消耗[ffff00] {0}[-]      刷新目录吗？");
			mViewDic.Add (707, "要消耗[ffff00] {0}[-]      开始摇奖吗？");
			mViewDic.Add (708, "是否以[ffff00] {0}[-]      的价格出售该"+CommonDefine.NAME_PARTNER+"？\n（该"+CommonDefine.NAME_PARTNER+"会永久消失）");
			mViewDic.Add (709, "是否以[ffff00] {0}[-]      的价格出售"+CommonDefine.NAME_GUARDIAN+"？");
			mViewDic.Add(710, "是否以[ffff00] {0}[-]      的价格解除"+CommonDefine.NAME_GUARDIAN+"？");
			// tip
			mViewDic.Add (711, "材料"+CommonDefine.NAME_PARTNER);
			mViewDic.Add (712, "吃掉它，可以获得大量的经验哦！");
			mViewDic.Add (713, "残忍的卖掉它，换取财富吧！喵呜~");
			mViewDic.Add (714, "吃掉它，可以随机提升1级"+CommonDefine.NAME_PARTNER+"的技能等级哦！");

			// 充值
			mViewDic.Add (720, "累计充值");
			mViewDic.Add (721, "累计消费");
			mViewDic.Add (722, "至");
			mViewDic.Add (723, "您当前已充值");
			mViewDic.Add (724, "再充值");
			mViewDic.Add (725, "即可获得奖励");
			mViewDic.Add (726, "您当前已消费");
			mViewDic.Add (727, "再消费");
			// Keys 7271–7273 are written beside 727, but they are separate four-digit keys far
			// above this block. Lookup uses the exact integer, so 7271 has no link to 727. Key
			// 7272 takes the day number, and 7273 takes an amount.
			mViewDic.Add (7271, "每日充值");
			mViewDic.Add (7272, "第 {0} 天");
			mViewDic.Add (7273, "每日充值满{0}幻神石，可领取丰厚奖励");

			// 按钮
			mViewDic.Add (731, "进 度");
			mViewDic.Add (732, "倒计时.");
			mViewDic.Add (733, "手动操作");
			mViewDic.Add (734, "已开启:自动操作");

			// 巫女之泪
			mViewDic.Add(740,"当前");
			mViewDic.Add(741,"需要消耗：");
			mViewDic.Add(742,"当前拥有：");
			mViewDic.Add(743,"巫女之勇武");
			mViewDic.Add(744,"巫女之坚毅");
			mViewDic.Add(745,"巫女之体魄");
			mViewDic.Add(746,"巫女之灵动");
			mViewDic.Add(747,"巫女之精准");
			mViewDic.Add(748,"巫女之锐利");
			mViewDic.Add(749,"巫女之怒火");
			mViewDic.Add(750,"增加出场"+CommonDefine.NAME_PARTNER+"的攻击{0}");
			mViewDic.Add(751,"增加出场"+CommonDefine.NAME_PARTNER+"的防御{0}");
			mViewDic.Add(752,"增加出场"+CommonDefine.NAME_PARTNER+"的生命{0}");
			mViewDic.Add(753,"增加出场"+CommonDefine.NAME_PARTNER+"的闪避{0}");
			mViewDic.Add(754,"增加出场"+CommonDefine.NAME_PARTNER+"的命中{0}");
			mViewDic.Add(755,"增加出场"+CommonDefine.NAME_PARTNER+"的暴击{0}");
			mViewDic.Add(756,"增加出场"+CommonDefine.NAME_PARTNER+"的暴击伤害{0}");
			mViewDic.Add (757, "巫女之泪不足");
			mViewDic.Add (758, "确认要升级{0}么？");
			mViewDic.Add (759, "({0}级开启)");

			// 建筑开启
			mViewDic.Add (801, "居酒屋开启");
			mViewDic.Add (802, "许愿池开启");
			mViewDic.Add (803, "御神坛开启");
			mViewDic.Add (804, "试炼塔开启");
			mViewDic.Add (805, CommonDefine.NAME_BUILDING_REDORE + "开启");
			// Keys 807 and 808 hold identical text under two keys. Key 806 is the same wording as
			// the tail of view key 156, without the building name.
			mViewDic.Add (806, "完成任意三次战斗后开启！");
			mViewDic.Add (807, "完成" + CommonDefine.NAME_CALL_BLEMSSED + "新手引导后开启！");
			mViewDic.Add (808, "完成" + CommonDefine.NAME_CALL_BLEMSSED + "新手引导后开启！");
			mViewDic.Add (809, "人物等级到达[ffff00]{0}[-]级开启！");

			// Pvp
			mViewDic.Add (821, "暂无战斗记录！");
			mViewDic.Add (822, "赶快去找其他的救世主们决斗吧！");
			mViewDic.Add (823, "该玩家暂无防御阵容！");
			mViewDic.Add (824, "防守失败");
			mViewDic.Add (825, "防守成功");
			mViewDic.Add (826, "排名：");
			mViewDic.Add (827, "每周奖励：");
			mViewDic.Add (828, "排行");
			mViewDic.Add (829, "点数");
			mViewDic.Add (830, "当前等级");
			mViewDic.Add (831, "无");
			mViewDic.Add (832, "[00ff00]{0}连胜时{1}[-]追加获得");
			mViewDic.Add (833, "持续时间:");
			mViewDic.Add (834, "确定刷新对战列表吗？");
			mViewDic.Add (835, "挑战券不足");
			mViewDic.Add (836, "请先设置防守阵容。");

			// bl.UI.GUIPnlLoader
			mViewDic.Add(850, "有新版本的内容需要更新");

			// 效果
			mViewDic.Add (860, "伤害");
			mViewDic.Add (861, "治疗");
			mViewDic.Add (862, "增益");
			mViewDic.Add (863, "减益");
			mViewDic.Add (864, "冰冻");
			mViewDic.Add (865, "灼烧");
			mViewDic.Add (866, "破甲");
			mViewDic.Add (867, "致盲");
			mViewDic.Add (868, "眩晕");
			mViewDic.Add (869, "中毒");
			mViewDic.Add (870, "无敌");
			mViewDic.Add (871, "驱散");
			mViewDic.Add (872, "回灵");
			mViewDic.Add (873, "反伤");
			mViewDic.Add (874, "护盾");

			mViewDic.Add (890, "提高生命上限");
			mViewDic.Add (891, "降低生命上限");
			mViewDic.Add (892, "分担伤害");
			mViewDic.Add (893, "提高额外攻击几率");
			mViewDic.Add (894, "降低额外攻击几率");
			mViewDic.Add (895, "吸血");
			mViewDic.Add (896, "提高被吸血几率");
			mViewDic.Add (897, "降低吸血几率");
			mViewDic.Add (898, "灵力");
			mViewDic.Add (899, "提高灵力恢复速度");
			mViewDic.Add (900, "降低灵力恢复速度");
			mViewDic.Add (901, "沉默");
			mViewDic.Add (902, "生命护盾");
			mViewDic.Add (903, "多重目标");
			mViewDic.Add (904, "减伤护盾");
			mViewDic.Add (905, "暴击诅咒");
			mViewDic.Add (906, "死亡诅咒");
			mViewDic.Add (907, "造成额外伤害");
			mViewDic.Add (908, "提高连击几率");
			mViewDic.Add (909, "连击");
			mViewDic.Add (910, "灵力上限");
			mViewDic.Add (911, "偷取");
			mViewDic.Add (912, "免疫");
			mViewDic.Add (913, "打断");
			mViewDic.Add (914, "激怒");
			mViewDic.Add (915, "秒后敌人愤怒");
			mViewDic.Add (916, "敌人已激怒");
			mViewDic.Add (917, "愤怒");
			mViewDic.Add (918, "秒后敌人狂暴");
			mViewDic.Add (919, "敌人已愤怒");
			mViewDic.Add (920, "狂暴");
			mViewDic.Add (921, "敌人已狂暴");
			mViewDic.Add (922, "秒后敌人狂暴");
			mViewDic.Add (923, "额外攻击");
			// Key 924 takes the count of guaranteed critical hits as {0}. For example, 2 gives
			// "必然暴击+2次". Key 931 is the ten-thousand unit, so 30000 reads as 3万 when shown with
			// this suffix.
			mViewDic.Add (924, "必然暴击+{0}次");
			mViewDic.Add (931, "万");
			// 其他
			mOtherDic = new Dictionary<int, string> ();


			// 引导
			mGuideDic = new Dictionary<int, string> ();
			// mOtherDic, created just above, receives no entries in this method. These first guide
			// entries are set through the indexer. Unlike Add, the indexer replaces an existing
			// value without throwing, so keys 1–3 and 50–57 can be reassigned. The character names
			// at 1000 and above use Add, which throws on a repeated key.
			mGuideDic [1] = "那一天   大量的『幻之本』入侵了妖怪的世界";
			mGuideDic [2] = "一定是我打开的方式不对.\n.\n.";
			// This caption spans four lines joined by \n. Key 814 breaks its trailing dots onto
			// separate lines the same way.
			mGuideDic [3] = "异世界开始崩毁，式神们散播混乱……\n遗忘乡因此不再如仙境般悠远宁静……\n传说会有勇者降诞于此，令式神臣服，拯救遗忘乡，\n而此世界，亦会脱离出崩坏的命运螺旋……";

			mGuideDic [50] = "开启【遗忘港】副本";
			mGuideDic [51] = "开启【里-富士】副本";
			mGuideDic [52] = "开启【幻天守阁】副本";
			mGuideDic [53] = "开启【圣太子宫】副本";
			mGuideDic [54] = "开启【三途川】副本";
			mGuideDic [55] = "开启【世界树】副本";
			mGuideDic [56] = "开启【大漩涡】副本";
			mGuideDic [57] = "开启【战舰之上】副本";

			//-----------------------------------对白部分-------------------------------------
			AddGuideData(101,0,9,"终于等到你了。","2",true,0,2,false,false);
			AddGuideData(102,0,9,"先自我介绍一下吧，我是[ffc600]遗忘乡[-]的管理者——神主。","3",true,0,3,false,false);
			AddGuideData(103,0,9,"能够见到你真是我的荣幸。","4",true,0,2,false,false);
			AddGuideData(104,0,9,"听说是居酒屋的鹤子推荐来的，大家都纷纷表示欢迎。","5",true,0,2,false,false);
			AddGuideData(105,0,9,"你和鹤子是怎么认识的来着？","6",true,0,2,false,false);
			AddGuideData(106,0,9,"哎，我这记性……还真是让你见笑了。","7",true,0,2,false,false);
			AddGuideData(107,0,9,"鹤子对你很是信任呢！能让她刮目相看的人可不多！","8",true,0,2,false,false);
			AddGuideData(108,0,9,"若能有你相助，真是感激不尽。","9",true,0,3,false,false);
			AddGuideData(109,0,9,"最近这段时间大家真的是过得相当艰难。","10",true,0,5,false,false);
			AddGuideData(111,0,9,"遗忘乡饱受了周边[ffc600]魔物的骚扰[-]，想必你一定是做好了准备来的吧！","11",true,0,1,false,false);
			AddGuideData(112,0,9,"我相信你一定能把魔物从遗忘乡驱逐出去，一个不留！","12",true,0,1,false,false);
			AddGuideData(113,0,9,"顺带一提，遗忘乡的[ffc600]建筑[-]都被入侵的魔物[ffc600]玩坏掉了[-]。","13",true,0,5,false,false);
			AddGuideData(114,0,9,"先去看看能不能修好吧。","14",true,0,5,false,false);
			AddGuideData(115,0,9,"哇，我发现了什么！这不是搁浅多年的[ffc600]藏宝船[-]么？发财啦！","15",true,0,2,false,false);
			AddGuideData(116,0,9,"据说藏宝船常年搁浅在遗忘乡岸边，看来要常去那里，多获得一些[ffc600]铜币[-]才好","16",true,0,3,false,false);
			AddGuideData(117,0,9,"对了，有个建筑非常重要！那就是传说中的[ffc600]唤神门[-]！","17",true,0,2,false,false);
			AddGuideData(118,0,9,"就是这里。这里就是[ffc600]使用纸人形召唤[-]助战[ffc600]式神[-]的地方。","18",true,0,2,false,false);
			AddGuideData(119,0,9,"正好[ffc600]救世主召唤[-]时间到了，既然来了就试着[ffc600]召唤[-]看看吧！","19",true,0,2,false,false);


			AddGuideData(121,0,9,"哈啊？这一坨是什么？！","20",true,0,4,false,false);
			// Compare with 101. Id 122 passes _leftId 15 and _rightId 0, sets _whoSay to false,
			// and puts its face id on the left (2) with the right face id at 0. The 0,9 calls
			// above do the reverse.
			AddGuideData(122,15,0,"啊咧咧……？怎么啦怎么啦？这里是哪里呀？","c009",false,2,0,false,false);
			AddGuideData(123,0,9,"看来这奇葩就是[ffc600]式神[-]没跑了！","21",true,0,4,false,false);
			AddGuideData(124,0,9,"嘛，先不管这个奇葩的姑娘了，来试试用强力的[ffc600]幻神石进行召唤[-]吧！","22",true,0,2,false,false);

			AddGuideData(131,0,9,"诶！？琉璃？！你出现在这里又是什么鬼？！","23",true,0,4,false,false);
			AddGuideData(132,0,3,"！？这是！","050",true,0,1,false,false);
			AddGuideData(133,15,0,"这……这装束是！？","006",false,2,0,false,false);
			AddGuideData(134,0,3,"万分抱歉！","099",true,0,3,false,false);
			AddGuideData(135,15,0,"这位是？","094",false,4,0,false,false);
			AddGuideData(136,0,3,"这位就是神主大人，遗忘乡的管理者，亦是我的师傅。","095",true,0,4,false,false);
			AddGuideData(137,15,0,"哦？看起来遗忘乡也有其他人类的嘛！","096",false,1,0,false,false);
			AddGuideData(138,0,3,"只是头发厚挡住了断角而已，神主大人也是灵鹿族。","097",true,0,4,false,false);

			AddGuideData(141,0,3,"不久前灵道再开，大量“幻之本”自人界散落至遗忘乡，很多心智尚不成熟的妖怪受“幻之本”影响而暴走，我的小妹也是其中之一……","003",true,0,3,false,false);
			AddGuideData(151,15,0,"那我们应该怎么做呢？","055",false,4,0,false,false);

			AddGuideData(152,0,4,"呀吼！你是伟大世界那边的人吗？看起来很强啊？！做我的伙伴吧！","005",true,0,4,false,false);
			AddGuideData(153,15,0,"唉？！","c008",false,3,0,false,false);
			AddGuideData(154,0,4,"别不理我嘛！我可是要成为海贼王的妖怪，是否有资格成为我的伙伴也要有足够的实力才行！现在就来试试你的实力吧！","007",true,0,5,false,false);
			AddGuideData(155,0,3,"只要[ffc600]轻点[-]手中的[ffc600]符咒[-]可以查看它的效果，[ffc600]连续点击[-]就可以[ffc600]施展[-]其法术了！","014",true,0,4,false,false);
			AddGuideData(156,0,3,"需要注意的是，使用咒符需要[ffc600]消耗相应的灵力[-].","015a",true,0,4,false,false);
			AddGuideData(157,0,3,"只有在[ffc600]灵力值足够[-]的情况下才能使用咒符。","015b",true,0,4,false,false);
			AddGuideData(158,0,3,"如果以“[ffc600]纸人形[-]”来作为媒介，也可以召唤出强大的同伴来哦。","048",true,0,4,false,false);
			AddGuideData(159,0,3,"看来这种展开不是我们能应付的了。恳请丽花阁下随我暂返遗忘乡！","042",true,0,4,false,false);

			AddGuideData(161,0,3,"太好了！这回终于召唤出来像样一点的式神了呢！","046",true,0,4,false,false);
			AddGuideData(162,15,0,"喂喂！你那句“像样一点”是什么意思！？","047",false,4,0,false,false);
			AddGuideData(171,0,3,"丽花阁下，我们取得了从珊瑚身上掉落的“[ffc600]御守[-]”","020",true,0,4,false,false);
			AddGuideData(172,15,0,"“[ffc600]御守[-]”？可以吃咩？","021",false,4,0,false,false);
			AddGuideData(173,0,3,"在遗忘乡是一种能够[ffc600]强化自身能力[-]的便利道具，多加利用会对今后的战斗大有帮助。","029",true,0,4,false,false);
			AddGuideData(181,15,0,"竟有这种功用！但如何[ffc600]使用御守[-]呢？","030",false,5,0,false,false);
			AddGuideData(182,0,3,"丽花阁下请按照我说的方法[ffc600]佩戴御守[-]。","031",true,0,4,false,false);
			AddGuideData(183,0,3,"这样同伴就能够得到御守的加护了。","032",true,0,4,false,false);
			AddGuideData(184,15,0,"原来如此，非常简单呢。","033",false,5,0,false,false);

			AddGuideData(185,0,3,"同时我们也可以通过[ffc600]强化御守[-]来提升御守的效果。","034",true,0,4,false,false);
			AddGuideData(186,0,9,"是的，[ffc600]御守强化[-]后，会获得更多的[ffc600]属性[-]。","24",true,0,2,false,false);
			AddGuideData(187,0,9,"现在马上试试强化丽花的御守吧！","25",true,0,2,false,false);
			AddGuideData(188,15,0,"唔……","b039",false,1,0,false,false);

			AddGuideData(191,0,9,"强化很顺利嘛。来，再强化一下？每个御守[ffc600]强化成功3次[-]后会有[ffc600]额外属性加成[-]哦！","26",true,0,2,false,false);
			AddGuideData(201,0,9,"丽花阁下，每个御守在每强化三次的时候都会获得额外的加成效果。","27",true,0,2,false,false);
			AddGuideData(202,0,9,"我们再强化一次看看会获得什么样的[ffc600]加成效果[-]吧？","28",true,0,3,false,false);
			AddGuideData(203,15,0,"哼哼~这点小事当然难不倒我啦。","036",false,1,0,false,false);
			// The empty sound names here are passed explicitly. They equal the parameter default,
			// so the stored array holds an empty string either way.
			AddGuideData(204,0,9,"………………","",true,0,5,false,false);
			AddGuideData(205,0,3,"………………","",true,0,3,false,false);
			AddGuideData(206,0,9,"同一个式神[ffc600]镶嵌2个相同套装的御守[-]就会获得[ffc600]1个套装属性加成[-]，凑齐御守套装才是王道呢！","29",true,0,2,false,false);
			AddGuideData(207,0,9,"可惜刚才只获得了一个御守，接下来你们慢慢收集吧！","30",true,0,5,false,false);

			AddGuideData(211,0,9,"想要提高式神的能力，除了镶嵌御守以外还可以对式神进行[ffc600]强化[-]和[ffc600]进化[-]。让琉璃带路吧！","31",true,0,2,false,false);
			AddGuideData(212,0,3,"丽花大人请随我前往[ffc600]聚灵塔[-]。","056",true,0,4,false,false);
			AddGuideData(213,0,13,"啊~初次见面，丽花酱~","059",true,0,2,false,false);

			AddGuideData(221,0,13,"我的能力是式神的[ffc600]融合[-]，能够将其他式神的经验和能力融合到一个式神身上，从而使这个式神能够在短暂时间内得到快速的[ffc600]成长进化[-]。","064",true,0,6,false,false);
			AddGuideData(222,15,0,"原来如此，非常简单呢。","033",false,5,0,false,false);
			AddGuideData(223,0,9,"………………","",true,0,5,false,false);
			AddGuideData(224,0,3,"………………","",true,0,3,false,false);
			AddGuideData(225,0,9,"式神可以通过战斗来升级，不过想要[ffc600]快速升级[-]的话，[ffc600]强化[-]是最佳选择哦！","32",true,0,2,false,false);
			AddGuideData(226,0,9,"当式神[ffc600]达到等级上限[-]的时候还可以[ffc600]进化[-]，不过先别着急，努力升级吧！","33",true,0,2,false,false);
			AddGuideData(227,15,0,"哈哈哈！无知的小妖怪们，接受丽花大人的神罚吧！","040",false,5,0,false,false);
			AddGuideData(228,0,9,"………………","",true,0,5,false,false);
			AddGuideData(229,0,3,"………………","",true,0,3,false,false);
			AddGuideData(231,0,9,"讲到这里，差不多都已经说完了，接下来去看看[ffc600]任务提示[-]吧。","34",true,0,2,false,false);
			AddGuideData(232,0,9,"那么，接下来遗忘港的整个区域就拜托你们了！","35",true,0,2,false,false);
			AddGuideData(233,0,9,"通过你们刚才展现出来的实力，我相信你们没有问题的，等待你们的好消息！","36",true,0,2,false,false);

			AddGuideData(241,0,3,"这些妖怪常年宅在领地里，防范意识很强，靠近此地的我们，在他们眼里就是入侵者。","039",true,0,1,false,false);
			AddGuideData(242,0,9,"呼~果然你们还是十分厉害的嘛~","37",true,0,2,false,false);
			AddGuideData(243,0,9,"你们获得了第二个永生御守，回去后可以完成[ffc600]套装[-]了！","38",true,0,2,false,false);
			AddGuideData(244,0,9,"接下来的战斗可没这么简单，还是先提升自己的实力再出战吧！","39",true,0,2,false,false);

			AddGuideData(251,0,9,"我们来把刚才战斗中获得的御守[ffc600]镶嵌[-]上吧！","40",true,0,2,false,false);
			AddGuideData(252,0,9,"马上就要做出[ffc600]永生御守套装[-]了！","41",true,0,2,false,false);
			AddGuideData(253,0,9,"这样我们就拥有了[ffc600]永生御守的套装效果[-]啦。","42",true,0,2,false,false);
			AddGuideData(254,0,9,"[ffc600]永生御守2件套[-]完成了，继续去收集[ffc600]更多的套装[-]吧！","43",true,0,2,false,false);
			AddGuideData(255,15,0,"来吧琉璃，让我们用救世之力打服他们吧！","b038",false,5,0,false,false);
			AddGuideData(256,0,3,"………………","",true,0,3,false,false);
			AddGuideData(257,0,9,"对了，每个副本掉落的符文属性似乎是固定的。","44",true,0,2,false,false);
			AddGuideData(258,0,9,"举个栗子，[ffc600]遗忘港[-]掉落的是[ffc600]永生御守[-]。[ffc600]其他副本[-]掉落的应该就是[ffc600]其他御守[-]啦！","45",true,0,2,false,false);
			AddGuideData(259,0,9,"[ffc600]按照关卡的顺序掉落1~6号御守[-]。不过也有掉落出奇怪东西的时候……","46",true,0,2,false,false);
			AddGuideData(261,0,9,"据说每个副本的[ffc600]最后一关会掉落1~6号的所有御守[-]哦！不过，想得到可不容易，因为最终关[ffc600]比较难[-]哦！","47",true,0,2,false,false);
			AddGuideData(262,15,0,"哼，吾之强大无需畏惧任何强敌！","b004",false,5,0,false,false);
			AddGuideData(263,0,3,"………………","",true,0,3,false,false);
			AddGuideData(264,15,0,"怎么了？小琉璃？！被我强大的实力震慑住了么？","051",false,5,0,false,false);
			AddGuideData(265,0,3,"唉~这个中二病拯救遗忘乡的剧本真没搞错吗？","041",true,0,2,false,false);
			AddGuideData(266,0,9,"啊~！这么快就想解除御守？怎么也先得先弄一套永生御守再说啊~","48",true,0,1,false,false);

			AddGuideData(271,0,9,"哎呀！竟然有一个没有御守的式神哦。[ffc600]御守[-]可是让式神[ffc600]变强[-]的最直接的办法哦","49",true,0,1,false,false);
			AddGuideData(281,0,9,"呼~不简单啊。得让式神变得更强才行。正好有一些银星级的式神，去[ffc600]强化[-]一下怎么样呢？","50",true,0,1,false,false);
			AddGuideData(291,0,9,"！！就是这里！","51",true,0,2,false,false);
			AddGuideData(292,0,9,"沉睡于此的远古神明啊，聆听我的请求，现身于我面前，助我解救这片你所守护的土地吧！","52",true,0,2,false,false);
			AddGuideData(293,15,0,"唉？！","c008",false,4,0,false,false);
			AddGuideData(294,0,9,"这就是守护这块土地的远古大神——天照大人。","53",true,0,3,false,false);
			AddGuideData(295,15,0,"这家伙看起来和上帝一样？","b069",false,4,0,false,false);
			AddGuideData(296,0,9,"只因此处灵力充盈，故而能够施展这种上等的法术。也因如此，生长在此处的其他式神也很强大，保险起见，有强大式神的协助也能够缓解本次战斗的压力。","54",true,0,2,false,false);
			AddGuideData(297,15,0,"唔……","b039",false,4,0,false,false);
			AddGuideData(298,0,9,"经过认真的修行后，您也一定能够做到的！","55",true,0,2,false,false);
			AddGuideData(299,15,0,"听起来颇有难度呢！","b081",false,2,0,false,false);

			AddGuideData(305,0,9,"你们似乎遇到了一些棘手的敌人啊，试试看去[ffc600]强化一下御守[-]吧！","56",true,0,1,false,false);


			AddGuideData(311,0,3,"丽花阁下，你已经被竞技之神所选中，能够挑战其他平行世界的救世主了！","b001",true,0,4,false,false);
			AddGuideData(312,15,0,"不如说为什么现在才选中吾，吾可是救世主啊！","b002",false,3,0,false,false);
			AddGuideData(313,0,3,"能够被竞技之神所选中实属不易，这也是你能力得到认可的证明！","b003",true,0,4,false,false);
			AddGuideData(314,15,0,"哼，以吾的能力即便再强大的对手也不足为惧！","b004",false,1,0,false,false);
			AddGuideData(315,0,3,"那么，首先我们要去[ffc600]登录自己世界的队伍[-]。","b005",true,0,4,false,false);
			AddGuideData(316,0,3,"丽花阁下，请将自己最信赖的式神配置到[ffc600]防御阵容[-]中吧。","b006",true,0,4,false,false);
			AddGuideData(317,0,3,"现在，丽花阁下，让其他世界的救世主见识一下你的实力吧！","b007",true,0,4,false,false);

			// The calls in this group pass true for _isLeftTween while _leftId is 0. AddGuideData
			// stores the flag exactly as given and does not compare it with the portrait ids.
			AddGuideData(321,0,8,"哦？哪里来的小丫头？出去出去，这里可不是小孩子该来的地方！","b021",true,0,3,true,false);
			AddGuideData(322,0,3,"鹤子婶婶，这位是救世主丽花阁下。","b022",true,0,1,false,false);
			AddGuideData(323,15,0,"这里是[ffc600]居酒屋[-]？异世界竟也有这样的地方？","b023",false,2,0,false,false);
			AddGuideData(324,0,8,"哦~呵呵呵~~救世主小妹妹，要买糖果的话在外面的货架上，里面的“糖果”……要成年之后才能吃哦？","b024",true,0,2,true,false);
			AddGuideData(325,15,0,"你这……！！","b025",false,3,0,false,false);
			AddGuideData(326,0,3,"丽花阁下，请不要动怒，其实鹤子婶婶是一个很好的人，我们可以从婶婶经营的杂货屋里面买到对我们很[ffc600]有帮助的道具[-]。","b026",true,0,3,false,false);
			AddGuideData(327,0,8,"婶婶，婶婶的，我看起来有那么老么？不过不是我自吹，只要你们能想到的没有我这里不买的哦~","b027",true,0,2,true,false);
			AddGuideData(328,0,8,"那么，两位请慢慢挑选~","b028",true,0,2,true,false);

			AddGuideData(331,0,9,"丽花大人，欢迎来到我的居所。","57",true,0,2,false,false);
			AddGuideData(332,15,0,"这里是？","094",false,4,0,false,false);
			AddGuideData(333,0,9,"这里是神主大人管理遗忘乡式神的场所。","58",true,0,2,false,false);
			AddGuideData(334,0,9,"如果您有希望[ffc600]解散[-]的式神可以来找我。","59",true,0,2,false,false);
			AddGuideData(335,0,9,"不想要的式神在这里可以用来[ffc600]融合[-]。","60",true,0,2,false,false);
			AddGuideData(336,0,9,"神主大人可以通过放归仪式解散式神。","61",true,0,2,false,false);
			AddGuideData(337,0,9,"式神们会心存感激的留下他们的回赠之物。","62",true,0,3,false,false);
			AddGuideData(338,0,9,"利用这些回赠我们可以[ffc600]唤醒[-]其他式神哦。","63",true,0,2,false,false);
			AddGuideData(339,0,9,"仅用口述可能有些难以理解。","64",true,0,2,false,false);
			AddGuideData(341,0,9,"我们这就来实际执行一次吧。","65",true,0,2,false,false);
			AddGuideData(342,0,9,"我们先将式神放置到[ffc600]解散栏位[-]中看看吧。","66",true,0,2,false,false);
			AddGuideData(343,0,9,"我们可以看到从这个准备解散的式神那里可以获得什么样的回赠。。","67",true,0,2,false,false);
			AddGuideData(344,0,9,"根据式神的属性不同，所能获得的道具也不同。积攒这些道具，我们还可以[ffc600]唤醒更多的式神[-]。","68",true,0,3,false,false);
			AddGuideData(345,0,9,"看起来想要获得高级的式神需要[ffc600]积攒一段时间[-]呢。","69",true,0,2,false,false);
			AddGuideData(346,0,9,"另外，丽花大人，一些相性相同的式神成长到一定程度后，相互之间也可以[ffc600]融合为更高级的式神[-]。","70",true,0,2,false,false);
			AddGuideData(351,0,9,"这里是所有可以进化融合出来的式神。","71",true,0,2,false,false);
			AddGuideData(352,0,9,"每一个高阶的式神都需要对应几个式神升级到一定等级后才可进行融合。","72",true,0,2,false,false);
			AddGuideData(353,0,9,"虽然培养过程或许艰难，但是，回报也是丰厚的。","73",true,0,3,false,false);
			AddGuideData(354,0,9,"那么，随时恭候您的利用。","74",true,0,2,false,false);

			AddGuideData(361,0,9,"嗯？！地震？！","75",true,0,1,false,false);
			AddGuideData(362,0,9,"遗忘乡之前从没发生过这种事情，我们地震的位置查看一下吧！","76",true,0,1,false,false);
			AddGuideData(363,0,9,"这是什么？！","77",true,0,1,false,false);
			AddGuideData(364,0,9,"哦哦！！好壮观！！到到底会有多高呢？","78",true,0,2,false,false);
			AddGuideData(365,0,9,"我感觉此处凶险异常，你们要小心前进。","79",true,0,1,false,false);
			AddGuideData(366,0,9,"里面感觉也很大啊，这会有多少层呢？","80",true,0,1,false,false);
			AddGuideData(367,0,9,"看起来想要探明这座塔的奥秘，除了[ffc600]一层层的向上走[-]可能别无他法了。","81",true,0,1,false,false);
			AddGuideData(368,0,9,"看上去每层都有守卫，不突破他们就没法往上层前进呢！","82",true,0,1,false,false);
			AddGuideData(369,0,9,"想来击败这些守卫也能获得[ffc600]可观的奖励[-]吧？","83",true,0,2,false,false);
			AddGuideData(371,0,9,"证明你们实力的时候到了，立即向着塔顶进发吧！","84",true,0,2,false,false);


			AddGuideData(381,0,3,"丽花阁下，你可能也发现了随着式神数量的增多，我们对[ffc600]御守、勾玉[-]等道具的需求越来越大了","b029",true,0,1,false,false);
			AddGuideData(382,15,0,"确实，普通的获得方式很难满足吾的需求。","b030",false,4,0,false,false);
			AddGuideData(383,0,3,"虽然有些危险，但是我相信是你的话一定不会有问题的！","b031",true,0,3,false,false);
			AddGuideData(384,15,0,"这……这里是？！","b032",false,3,0,false,false);
			AddGuideData(385,0,3,"[ffc600]幻之渊[-]，这里是遗忘乡的危险地带，里面充斥着史上[ffc600]最恶的危险妖怪[-]。","b033",true,0,1,false,false);
			AddGuideData(386,0,3,"与之相对，风险越大回报也就越大，要想快速的使我们的式神成长起来，非这里不可！无论是[ffc600]御守还是勾玉还是极其稀有的式神[-]都能够在这里得到！","b034",true,0,4,false,false);
			AddGuideData(387,15,0,"哼哼哼……有趣！这样才有趣！所谓勇者的舞台么？！[ffc600]吾倒要看看这些最恶妖怪有什么厉害！[-]","b035",false,6,0,false,false);
			AddGuideData(388,0,3,"不愧是丽花阁下，就是这个气势！由于幻之渊的空间十分不稳定，所以[ffc600]很多区域不会长时间开启[-]，这点需要多加注意。","b036",true,0,4,false,false);
			AddGuideData(389,0,3,"如果想看该区域的[ffc600]掉落情况[-]，只要查询该区域的[ffc600]掉落信息[-]即可！","b037",true,0,4,false,false);
			// This line passes an empty sound name together with _leftId 15. Empty and non-empty
			// sound names are stored the same way.
			AddGuideData(391,15,0,"来吧琉璃，让我们一起去逐一降服这些强敌吧！","",false,1,0,false,false);


			AddGuideData(401,15,0,"唔……","b039",false,1,0,false,false);
			AddGuideData(402,0,3,"丽花阁下，你在困惑什么？","b040",true,0,1,false,false);
			AddGuideData(403,15,0,"按照道理来讲，遗忘乡应该也会有神明居住吧？","b041",false,4,0,false,false);
			AddGuideData(404,0,3,"是这样没错，但是神明并不是总能见得到的，即便在遗忘乡他们也是很神秘的存在。","b042",true,0,3,false,false);
			AddGuideData(405,0,3,"！！啊……等等，有一位不怎么靠谱的神明似乎……","b043",true,0,1,false,false);
			AddGuideData(406,15,0,"还会有这个样子的神明？","b044",false,4,0,false,false);
			AddGuideData(407,0,3,"……是传说中巫女的始祖之神，但是我实在无法认可她。","b045",true,0,3,false,false);
			AddGuideData(408,0,11,"哦哦？小琉璃，又为了那件事而来么？","b046",true,0,3,false,false);
			AddGuideData(409,0,3,"不，我已经放弃说服您了。","b047",true,0,3,false,false);
			AddGuideData(411,0,11,"啊啊~不是我不愿意帮助你，拯救世界什么的实在是太麻烦了~~","b048",true,0,1,false,false);
			AddGuideData(412,15,0,"琉璃，这就是你说的那个脱线的神么？","b049",false,1,0,false,false);
			AddGuideData(413,0,11,"哦哦？这位气宇不凡的小姐是？","b050",true,0,3,false,false);
			AddGuideData(414,0,3,"这位是来自异世界的救世主——神乐丽花阁下","b051",true,0,3,false,false);
			AddGuideData(415,0,11,"哧~哼哼哼~小救世主酱，被小琉璃整天缠着很困扰吧？","b052",true,0,5,false,false);
			AddGuideData(416,15,0,"这也是吾之不容推辞的使命！","b053",false,1,0,false,false);
			AddGuideData(417,0,11,"呵呵呵~很好的觉悟，既然这样我也就助你们一臂之力吧~","b054",true,0,3,false,false);
			AddGuideData(418,0,11,"你们可以在我这里进行祈愿，之后我会[ffc600]给予你们一样道具作为祈愿的回报[-]。只不过……这样道具会连我也不知道是什么，好与坏就全靠你们的运气啦~","b055",true,0,5,false,false);
			AddGuideData(419,0,3,"还是这么的随性！","b056",true,0,3,false,false);
			AddGuideData(421,0,11,"小琉璃你在想什么我可全部都听得到哦~那么为了让你们不虚此行，第一次就给你们免费的许愿吧~","b057",true,0,4,false,false);
			AddGuideData(422,0,11,"无论优与劣都要好好的接受哟~因为这就是人生嘛~","b058",true,0,2,false,false);
			AddGuideData(431,15,0,"既然命运选择了吾，吾自然不会推辞，琉璃，我们前往下一个目的地吧！","101",false,1,0,false,false);


			AddGuideData(441,15,0,"这个环境……错不了！吾已知晓受影响妖怪的大致情况。","109",false,1,0,false,false);
			AddGuideData(442,0,4,"哦哦~这里看起来很合我的口味！","110",true,0,4,false,false);
			AddGuideData(443,0,3,"丽花阁下，您已有下一步的计划了吗？","111",true,0,1,false,false);
			AddGuideData(444,15,0,"唔……没！","112",false,4,0,false,false);
			AddGuideData(445,0,3,"……","",true,0,1,false,false);

			AddGuideData(451,0,4,"琉璃姐姐？","",true,0,4,false,false);
			AddGuideData(452,0,3,"…………","",true,0,3,false,false);
			AddGuideData(453,0,4,"琉璃姐姐？你不会还在生我的气吧？","",true,0,1,false,false);
			AddGuideData(454,0,3,"…………","",true,0,3,false,false);
			AddGuideData(455,0,4,"哼！姐姐的气量还真是和胸一样小呢！~","",true,0,1,false,false);
			AddGuideData(456,0,3,"看来神主大人并没有给你足够的教训呢，果然还是要作为姐姐的亲自管教一下！","",true,0,2,false,false);
			AddGuideData(457,0,4,"呀！！丽花大人救命呀！！","",true,0,3,false,false);
			AddGuideData(458,15,0,"你们自家的事情不要带上我啊！","",false,4,0,false,false);

			AddGuideData(461,0,6,"你们就是入侵我们忍者村的间谍忍者吧！？不会让你得逞，忍界大战开始了！","114",true,0,3,false,false);
			AddGuideData(462,15,0,"病的不轻呢，这家伙……","115",false,4,0,false,false);
			AddGuideData(463,0,3,"虎次郎，请看清现实！","116",true,0,2,false,false);
			AddGuideData(464,15,0,"哼……虎次郎么？沉迷于忍者游戏么？","117",false,1,0,false,false);
			AddGuideData(465,0,6,"赌上先代之名，将你们打倒！这就是俺的忍道！","118",true,0,3,false,false);
			AddGuideData(466,0,4,"我看好你！虎次郎，成为我的伙伴吧！","119",true,0,3,false,false);
			AddGuideData(467,0,3,"珊瑚你就别添乱了！","120",true,0,2,false,false);

			AddGuideData(471,0,6,"呜呜……我的忍道……","120b",true,0,4,false,false);
			AddGuideData(472,15,0,"安心吧，你所喜欢的那个作品已经圆满完结了。","121",false,1,0,false,false);
			AddGuideData(473,0,6,"真……真的吗？","122",true,0,3,false,false);
			AddGuideData(474,15,0,"就是这样！任何故事都是有终结的！","123",false,5,0,false,false);
			AddGuideData(475,0,6,"啊，但是cosplay是不会终结的！让我们一起cosplay下去怎么样？！","124",true,0,1,false,false);
			AddGuideData(476,15,0,"禁止将cosplay融入生活的行为！速去转生吧！你这变态！","125",false,3,0,false,false);
			AddGuideData(477,0,6,"呃啊！！好~好舒服~~","126",true,0,2,false,false);

			AddGuideData(481,0,6,"丽花大人！！大事不好了！！在里-富士的南方发现大量混沌的妖气，按照方位来判断应该是……幻天守阁的方向！！","127",true,0,3,false,false);
			AddGuideData(482,15,0,"幻天守阁？！难道说……","128",false,1,0,false,false);
			AddGuideData(483,15,0,"等等！！你这变态老虎怎么混进来的！！？？","129",false,3,0,false,false);
			AddGuideData(484,0,6,"……来自丽花大人爱的飞踢给了俺新的喜悦，俺決定要献身给您！","130",true,0,1,false,false);
			AddGuideData(485,15,0,"吾无需你献身给我，速速收起你那恶心的表情滚出这里！！","131",false,3,0,false,false);
			AddGuideData(486,0,6,"丽花大人不要这么说嘛~~","132",true,0,4,false,false);
			AddGuideData(487,15,0,"你！给！我！滚！出！去！！","133",false,3,0,false,false);
			AddGuideData(488,0,6,"就~就是这种感觉~~~","134",true,0,2,false,false);
			AddGuideData(489,0,3,"丽花阁下，虎次郎的事情姑且不管，如果他方才所言属实，我们也不能放任不管。","135",true,0,1,false,false);
			AddGuideData(491,15,0,"呼……呼……总之先去幻天守阁探探虚实吧！","136",false,4,0,false,false);

			AddGuideData(501,15,0,"这里隐隐透着一种强大的压力感！","137",false,3,0,false,false);
			AddGuideData(502,0,3,"看来本次的对手不可轻视！","138",true,0,1,false,false);
			AddGuideData(503,15,0,"小……小心的前进吧！吾可并不是示弱哦！！只是作为领袖要为大家的安危着想！！","139",false,4,0,false,false);
			AddGuideData(504,0,3,"……是的，丽花阁下果然高瞻远瞩。","140",true,0,4,false,false);

			AddGuideData(511,15,0,"琉璃，所谓“幻之本”到底为何物？","",false,1,0,false,false);
			AddGuideData(512,0,3,"是一些内绘有妖异图形的书卷","",true,0,3,false,false);
			AddGuideData(513,15,0,"汝可有读过？","",false,1,0,false,false);
			AddGuideData(514,0,3,"这万万不可，“幻之本”拥有强大的咒力，凡读过此书的式神们无一不被夺取了理智，沦为被“幻之本”操控的傀儡。","",true,0,3,false,false);
			AddGuideData(515,0,4,"姐姐你太夸张了，“幻之本”是很有趣的画书哦","",true,0,1,false,false);
			AddGuideData(516,15,0,"现在可还有“幻之本”可拿来一看？","",false,6,0,false,false);
			AddGuideData(517,0,3,"丽花阁下，“幻之本”太过危险，只要一经发现就会立即被销毁！","",true,0,3,false,false);
			AddGuideData(518,0,4,"啊啊~好可惜~","",true,0,3,false,false);

			AddGuideData(521,0,10,"呃……呃……呃……","141",true,0,3,false,false);
			AddGuideData(522,0,3,"这就是邪气的源头么？看起来是个十分棘手的对手！","142",true,0,1,false,false);
			AddGuideData(523,15,0,"汝是何人？！","143",false,3,0,false,false);
			AddGuideData(524,0,10,"呃……呃……呃……变……身！！","144",true,0,3,false,false);
			AddGuideData(525,0,3,"丽花阁下！！危险！！","145",true,0,2,false,false);
			AddGuideData(531,15,0,"哈~哈~真是个难缠的对手……","146",false,3,0,false,false);
			AddGuideData(532,0,10,"……感谢诸位阻止了我的暴走……","147",true,0,1,false,false);
			AddGuideData(533,15,0,"难道感谢的话也要背对着说么？","148",false,4,0,false,false);
			AddGuideData(534,0,10,"我理解你们的心情，但是我有继续去解決的事情，没有时间继续在此过多停留。","149",true,0,2,false,false);
			AddGuideData(535,15,0,"……又是一个中二病……？","150",false,6,0,false,false);

			AddGuideData(536,0,10,"确实……得到这狐面的力量后对我的人生产生了很大的影响。","151",true,0,2,false,false);
			AddGuideData(537,0,10,"但是能力越大其背负的使命也就越大，所以不得不一个人承担拯救这个世界的责任！","152",true,0,2,false,false);
			AddGuideData(538,0,10,"所以我不得不去……再会了！！","153",true,0,1,false,false);
			AddGuideData(539,15,0,"呃……呃……","154",false,2,0,false,false);
			AddGuideData(541,0,3,"丽花阁下？","155",true,0,1,false,false);
			AddGuideData(542,15,0,"……吾被击败了。","156",false,2,0,false,false);
			AddGuideData(543,0,3,"……看来你们之间进行的是另一种胜负呢。","157",true,0,3,false,false);

			AddGuideData(551,0,4,"丽花大人，你有没有听过遗忘乡怪谈啊？","158",true,0,4,false,false);
			AddGuideData(552,15,0,"怪……怪……怪谈？","159",false,6,0,false,false);
			AddGuideData(553,0,4,"丽花大人？","160",true,0,1,false,false);
			AddGuideData(554,15,0,"开……开……开什么玩笑~明明是妖怪的国度，怎么会有怪谈？！","161",false,6,0,false,false);
			AddGuideData(555,0,4,"真的哦，丽花大人，听说在遗忘乡有个地方，进入到那个地方的人都会受到莫名其妙的割伤，但是没有任何人找得到原因哟~~~","162",true,0,2,false,false);
			AddGuideData(556,15,0,"想……想吓唬我还差得远哦！珊瑚！","163",false,6,0,false,false);
			AddGuideData(557,0,4,"嘻嘻嘻，原来丽花大人也有害怕的时候啊~","164",true,0,4,false,false);
			AddGuideData(558,0,3,"珊瑚！！不去修行在这里游手好闲的做什么呢？！","165",true,0,2,false,false);
			AddGuideData(559,0,4,"呀~~！果然姐姐大人才是最可怕的妖怪~~！","166",true,0,3,false,false);
			AddGuideData(561,0,3,"这个淘气的妹妹，真是一刻都不能放松啊。","167",true,0,3,false,false);
			AddGuideData(562,15,0,"琉璃，刚才珊瑚所说的……","168",false,2,0,false,false);
			AddGuideData(563,0,3,"珊瑚所言属实，丽花大人，我们正要去调查这件事。","169",true,0,1,false,false);
			AddGuideData(564,15,0,"难道真的存在？怪谈？","170",false,6,0,false,false);
			AddGuideData(565,0,3,"我们立即动身前往圣太子宫调查一下吧！","171",true,0,4,false,false);
			AddGuideData(571,15,0,"明明是很庄严的宫殿，难以相信这样的地方竟然会发生怪谈？","172",false,1,0,false,false);
			AddGuideData(572,0,3,"丽花阁下，切不可被表象所迷惑。","173",true,0,3,false,false);
			AddGuideData(573,0,4,"是的哟，很多人都受到怪谈的影响了。","174",true,0,2,false,false);
			AddGuideData(574,15,0,"珊瑚？","175",false,3,0,false,false);
			AddGuideData(575,0,3,"珊瑚，你怎么跟来了？修行呢？","176",true,0,2,false,false);
			AddGuideData(576,0,4,"因为~人家也想查明怪谈的真相嘛~~","177",true,0,5,false,false);
			AddGuideData(577,0,3,"真拿你没办法，回去以后修行的功课要加倍哦！！","178",true,0,1,false,false);
			AddGuideData(578,0,4,"是~~~","179",true,0,4,false,false);
			AddGuideData(581,0,4,"丽花大人，你们的世界可有怪谈？","",true,0,4,false,false);
			AddGuideData(582,15,0,"有一些，比如都市怪谈、校园七大不可思议之类。","",false,4,0,false,false);
			AddGuideData(583,0,4,"听起来好有趣~真想去亲眼看看~","",true,0,4,false,false);
			AddGuideData(584,15,0,"基本上没有人亲眼见到过啦，可能多数都是谣传吧。","",false,3,0,false,false);
			AddGuideData(585,0,4,"好可惜~","",true,0,1,false,false);
			AddGuideData(586,15,0,"身为妖怪竟然对怪谈感兴趣我也是醉了。","",false,4,0,false,false);

			AddGuideData(591,0,4,"呀！！","180",true,0,2,false,false);
			AddGuideData(592,0,3,"怎么了？！珊瑚？","181",true,0,1,false,false);
			AddGuideData(593,15,0,"伤……伤口？！难道真的有怪谈！！？","182",false,6,0,false,false);

			// Id 594 uses right portrait 16, and ids 1090–1107 use right portrait 10. Each
			// portrait id is stored as an int in the array and is not checked against the
			// character names at 1000 and above.
			AddGuideData(594,0,16,"10米级巨人，三匹么？乖乖站着别动，让我切掉你们的头！","183",true,0,4,false,false);
			AddGuideData(595,15,0,"好小，这是什么？","184",false,6,0,false,false);
			AddGuideData(596,0,3,"一寸法师，是身材很小的一种妖怪。","185",true,0,1,false,false);
			AddGuideData(597,0,16,"一定要将巨人全数驱逐出去！！","186",true,0,4,false,false);
			AddGuideData(598,0,3,"丽花阁下危险！！","187",true,0,2,false,false);

			AddGuideData(599,0,6,"忍法！倍化之术！！","188",true,0,3,false,false);

			AddGuideData(601,0,16,"！！","189",true,0,4,false,false);
			AddGuideData(602,15,0,"一寸法师的身体，变大了？！","190",false,3,0,false,false);
			AddGuideData(603,0,6,"嘿嘿！俺的秘传忍术能够将对手的身体变大！！别担心，丽花大人，俺来保护你！","191",true,0,1,false,false);
			AddGuideData(604,15,0,"这种让敌人变强的忍术有什么用啊！！笨蛋老虎！！","192",false,3,0,false,false);
			AddGuideData(605,0,16,"！！巨人们的身形缩小了？！想要混入到我们之中么！？休想得逞！！","193",true,0,4,false,false);
			AddGuideData(606,15,0,"啊~~怎么越来越乱了~~","194",false,3,0,false,false);

			AddGuideData(611,0,16,"等等！周围的场景也缩小了？！难道说……","195",true,0,1,false,false);
			AddGuideData(612,15,0,"才发现自己的变化么？！太迟钝了吧！","196",false,3,0,false,false);
			AddGuideData(613,0,16,"这样一来以后就再也不会有人嘲笑我的身高了？","197",true,0,2,false,false);
			AddGuideData(614,0,6,"只可惜俺还没有找到能够解除倍化之术的方法就是啦~","198",true,0,1,false,false);
			AddGuideData(615,0,16,"恩人！！请和我结婚吧！！","199",true,0,1,false,false);
			AddGuideData(616,0,6,"唉？","200",true,0,3,false,false);
			AddGuideData(617,0,16,"我今生非你不嫁了！！","201",true,0,1,false,false);
			AddGuideData(618,0,6,"不、不要这样！俺的心是属于丽花大人的！！","202",true,0,4,false,false);
			AddGuideData(619,15,0,"哼……果然特异的存在是相互吸引的。","203",false,4,0,false,false);

			AddGuideData(621,0,3,"丽花阁下？救世主阁下？你在哪里？","204",true,0,1,false,false);
			AddGuideData(622,0,5,"是汝等在召唤吾么？汝要成为吾的主人么？","205",true,0,1,false,false);
			AddGuideData(623,0,3,"你是？白百合？！怎么这幅打扮？","206",true,0,1,false,false);
			AddGuideData(624,0,5,"看来，并不是汝在召唤吾？","207",true,0,3,false,false);
			AddGuideData(625,0,3,"等等！白百合！！","208",true,0,1,false,false);
			AddGuideData(626,15,0,"什么嘛，琉璃？一大早这么吵，并不像汝的作风。","209",false,4,0,false,false);
			AddGuideData(627,0,3,"白百合，是我童年的好友，当年的她就很单纯容易受骗，现在看已经向着更坏的方向发展了！想不到“幻之本”的影响这么强烈！","210",true,0,3,false,false);
			AddGuideData(628,0,3,"救世主大人，请去帮帮她！","211",true,0,1,false,false);
			AddGuideData(629,15,0,"拒绝有困难的人有悖于吾的勇者之道。哼哼，交给我把！","212",false,1,0,false,false);
			AddGuideData(631,0,3,"（内容少）方才白百合往“三途川”的方向离去了。","213",true,0,4,false,false);
			AddGuideData(632,15,0,"出发吧，吾友！","214",false,1,0,false,false);

			AddGuideData(641,15,0,"风景十分诡异啊。","215",false,1,0,false,false);
			AddGuideData(642,0,3,"这里原本一望无垠的百合田，现在却异化为这幅模样……","216",true,0,3,false,false);
			AddGuideData(643,15,0,"吾等速去寻找白百合吧！","217",false,1,0,false,false);

			AddGuideData(651,15,0,"啊！我想到了，这里是三途川！！书中常提到的黄泉的风景！！","",false,6,0,false,false);
			AddGuideData(652,0,3,"人间界也有这种风景？","",true,0,1,false,false);
			AddGuideData(653,15,0,"或者说这种风景只存在于幻想中吧，没想到竟然真的存在。","",false,3,0,false,false);
			AddGuideData(654,0,3,"遗忘乡的妖怪拥有远高于人类的能力，如果不加以制止，人类所幻想出来的事情都将会在遗忘乡成为可能，这也是“幻之本”最为危险的地方。","",true,0,3,false,false);

			AddGuideData(661,0,5,"可是汝在召唤吾？汝会成为吾的主人么？","218",true,0,4,false,false);
			// The extra spaces inside this argument list change nothing. The call stores the same
			// kind of entry as the compact calls around it.
			AddGuideData(662, 0, 6, "唉？主人？不，俺已经有一个持有“爱之鞭”完美主人了……","219",true,0,2,false,false);
			AddGuideData(663, 15, 0, "怎么又是这个白痴老虎啊……","220",false,4,0,false,false);
			AddGuideData(664, 15, 0, "虎次郎！不要骚扰白百合？！","221",false,3,0,false,false);
			AddGuideData(665,0,6,"唉？丽花大人？！","222",true,0,3,false,false);
			AddGuideData(666,0,5,"你要对我的主人做什么？","223",true,0,2,false,false);
			AddGuideData(667,0,3,"白百合，清醒一些吧！","224",true,0,2,false,false);
			AddGuideData(671,0,5,"呼~果然以我的本事还是不行呀……","225",true,0,3,false,false);
			AddGuideData(672,0,3,"白百合……？","226",true,0,1,false,false);
			AddGuideData(673,0,5,"嘿嘿~稍微任性了些呢，因为看到最近遗忘乡发生的异状，本来打算能够找到帮助大家的办法，从而染指了“幻之本”……","227",true,0,1,false,false);
			AddGuideData(674,0,5,"从“幻之本”中得到启发，也许，我可以和其他更强的妖怪联手解決遗忘乡的异变。","228",true,0,3,false,false);
			AddGuideData(675,0,5,"不过通过和琉璃酱你们的交手后，我明白了两件事情。第一，果然我还是不足以胜任解除遗忘乡危机的重任啊~","229",true,0,3,false,false);
			AddGuideData(676,0,5,"第二……琉璃酱……我在你们身上看到了拯救遗忘乡的希望。如果是琉璃酱你们的话，一定没问题的！","230",true,0,1,false,false);
			AddGuideData(677,0,3,"白百合你……果然一点都没有变啊……","231",true,0,4,false,false);
			AddGuideData(678,0,5,"加油哦，琉璃酱~","232",true,0,4,false,false);

			AddGuideData(681,0,5,"琉璃酱！！不好了！！","233",true,0,2,false,false);
			AddGuideData(682,0,3,"别着急，白百合，慢慢说。","234",true,0,1,false,false);
			AddGuideData(683,15,0,"汝等怎么都都顺理成章的入驻到这里来了？","235",false,4,0,false,false);
			AddGuideData(684,0,3,"这还要多亏丽花阁下拯救了我等深陷幻之本事件的妖怪。","236",true,0,3,false,false);
			AddGuideData(685,15,0,"……吾所言并非此事。","237",false,2,0,false,false);
			AddGuideData(686,0,3,"白百合，究竟发生了什么？","238",true,0,1,false,false);
			AddGuideData(687,0,5,"相传有痴汉出没！有大量的女性妖怪深受其扰！！","239",true,0,2,false,false);
			AddGuideData(688, 0, 3, "痴汉？！难道也是受到幻之本影响的妖怪？","",true,0,1,false,false);
			AddGuideData(689,15,0,"除了某只笨蛋老虎还能有谁？","241",false,4,0,false,false);
			AddGuideData(691,0,6,"丽花大人您冤枉俺了，这事儿并不是俺做的！","242",true,0,4,false,false);
			AddGuideData(692,15,0,"呀！你怎么不分场合随时都会出现啊！！","243",false,3,0,false,false);
			AddGuideData(693,0,6,"忍法——尾行之术！！哼哼，时刻保护主公的安危乃是忍者的职责！！","244",true,0,1,false,false);
			AddGuideData(694,15,0,"汝可知这是跟踪狂才会说的话么？！","245",false,3,0,false,false);
			AddGuideData(695,0,6,"啊~~这么无情的话~这令人陶醉的感觉~~~非丽花大人莫属啊~~~","246",true,0,2,false,false);
			AddGuideData(696,15,0,"啊！吾无法忍受这个家伙了！绝对不能让世间多出更多这样的怪胎！白百合，汝提到的妖怪现在何处？","247",false,3,0,false,false);
			// The sound name is stored as the literal string given, including a suffix.
			// AddGuideData does not check or modify sound names.
			AddGuideData(697,0,5,"唉？那个……对了，是在“世界树”那边出现的！","248ver2",true,0,3,false,false);

			AddGuideData(701,15,0,"十分壮观的巨大树啊。","249",false,1,0,false,false);
			AddGuideData(702,0,5,"是的，因为这里的风景绮丽，物产丰富，吸引了大量妖精居住在这，但是没想到……","250",true,0,3,false,false);
			AddGuideData(703,15,0,"那个痴汉有什么特征么？","251",false,4,0,false,false);
			AddGuideData(704,0,5,"只知道是一身黑衣打扮……","252",true,0,2,false,false);
			AddGuideData(705,15,0,"黑衣么？特征十分明显嘛！","253",false,1,0,false,false);

			AddGuideData(711,0,3,"丽花阁下，您来到遗忘乡这么久，看起来也没有不习惯的样子，这点让我十分欣慰。","",true,0,4,false,false);
			AddGuideData(712,15,0,"比起原来的地方，这里倒是有很多值得珍惜的同伴呢。","",false,1,0,false,false);
			AddGuideData(713,0,3,"很寂寞吧？在那个世界？","",true,0,1,false,false);
			AddGuideData(714,15,0,"啊~~并……并不是汝所想的那样哦！！只是高处不胜寒而已啦！！要说朋友我也是有的哦！！","",false,2,0,false,false);
			AddGuideData(715,15,0,"只有她能够接受完整的我，结衣酱……我很快就会回去了！","",false,1,0,false,false);
			AddGuideData(716,0,5,"丽花酱！遗忘乡的我们都是你的朋友哦！","",true,0,1,false,false);
			AddGuideData(717,15,0,"吾……吾无需汝等的同情！！","",false,3,0,false,false);
			AddGuideData(718,0,5,"唉？生气了吗？","",true,0,3,false,false);
			AddGuideData(719,0,3,"丽花阁下真是不诚实呢","",true,0,4,false,false);

			AddGuideData(721,0,12,"诸位小姐，在这混乱的时代你们这样在外面行走可是十分危险的。","254",true,0,1,false,false);
			AddGuideData(722,0,3,"犯人竟然是夜雀！！","255",true,0,1,false,false);
			AddGuideData(723,0,12,"正巧我现在也是一个人，可以的话一起去喝杯茶怎么样？","256",true,0,3,false,false);
			AddGuideData(724,15,0,"这样大胆的搭讪我还是第一次见到！","257",false,4,0,false,false);
			AddGuideData(725,0,5,"丽花大人，我们还是远离他吧~~","258",true,0,2,false,false);
			AddGuideData(726,15,0,"唉？为什么？","259",false,1,0,false,false);
			AddGuideData(727,0,12,"啊！请放心，我是绝对不会伤害到你们的，绝对！","260",true,0,2,false,false);
			AddGuideData(728,0,5,"呀~~！！跟过来了~~！！","261",true,0,2,false,false);
			AddGuideData(731,0,12,"为什么，你们都要从我这里逃走~~","262",true,0,1,false,false);
			AddGuideData(732,15,0,"琉璃，为什么汝等皆如此畏惧他？","263",false,1,0,false,false);
			AddGuideData(733,0,3,"丽花阁下有所不知，相传夜雀乃是带来不吉的罕见妖怪，故其他妖怪对其避而远之，但实际上并没有相应的事件支撑这项传闻。","264",true,0,3,false,false);
			AddGuideData(734,0,12,"为了那样的传言……难道我要就这样孤独的度过一生么？","265",true,0,1,false,false);
			AddGuideData(735,15,0,"真是悲惨的妖怪。","266",false,1,0,false,false);
			AddGuideData(736,0,3,"接下来怎么做呢？丽花阁下。","267",true,0,3,false,false);
			AddGuideData(737,15,0,"……夜雀，吾见你的实力尚可，可愿与吾一同拯救遗忘乡的危难？","268",false,1,0,false,false);
			AddGuideData(738,0,3,"呵呵，果然是丽花阁下的作风呢。","269",true,0,4,false,false);
			AddGuideData(739,0,12,"唉？真的么？","270",true,0,3,false,false);
			AddGuideData(741,15,0,"好好的跟上来吧！","271",false,1,0,false,false);

			AddGuideData(751,0,16,"老公？你在哪里？","272",true,0,1,false,false);
			AddGuideData(752,0,16,"啊，丽花大人，正好遇到你了，你有看到我家老公在哪儿么？","273",true,0,1,false,false);
			AddGuideData(753,15,0,"虎次郎么？你不在的时候他应该在我身边不远的地方……","274",false,4,0,false,false);
			AddGuideData(754,0,16,"不愧是丽花大人，说话都这么有深度。","275",true,0,1,false,false);
			AddGuideData(755,0,4,"不好了，丽花大人！！有人发现虎次郎被人袭击了！！","276",true,0,2,false,false);
			AddGuideData(756,0,16,"在哪儿？！快告诉我！！","277",true,0,4,false,false);
			AddGuideData(757,0,4,"是在大漩涡被发现的！","278",true,0,2,false,false);
			AddGuideData(758,15,0,"虽然好不容易没有视线感的说……但他为什么会跑到那里去？","279",false,4,0,false,false);
			AddGuideData(759,0,4,"这样下去也不是办法……丽花大人，我们也去看看吧，一寸法师过去的话，总觉得会出什么事。","280",true,0,1,false,false);
			AddGuideData(761,15,0,"啊……真是一刻不得安宁。","281",false,3,0,false,false);

			AddGuideData(771,0,16,"老公，你醒醒啊！","282",true,0,4,false,false);
			AddGuideData(772,0,6,"呜呜……丽花……大人？","283",true,0,4,false,false);
			AddGuideData(773,0,16,"啊，太好了，你终于醒过来了！！","284",true,0,2,false,false);
			AddGuideData(774,0,6,"哇！！鬼啊！！","285",true,0,3,false,false);
			AddGuideData(775,0,16,"唉？你怎么又晕过去了！？","286",true,0,3,false,false);
			AddGuideData(776,0,16,"哪个卑劣的家伙，让我抓到一定削掉你全身的肉！！","287",true,0,4,false,false);
			AddGuideData(777,15,0,"啊~啊~事情越来越麻烦了~~","288",false,4,0,false,false);
			AddGuideData(778,0,4,"嘿嘿嘿！真有趣~","289",true,0,4,false,false);
			AddGuideData(779,15,0,"汝倒是乐在其中呢。","290",false,1,0,false,false);

			AddGuideData(791,0,4,"唉唉？一寸法师跑到哪儿去了？","",true,0,1,false,false);
			AddGuideData(792,15,0,"想不到你也会跟丢。","",false,4,0,false,false);
			AddGuideData(793,0,4,"我又不是虎次郎，不会什么尾行……","",true,0,1,false,false);
			AddGuideData(794,15,0,"好啦！不要再说下去了！那么我们现在怎么办？先回去么？","",false,4,0,false,false);
			AddGuideData(795,0,6,"丽花大人，俺可以教给你哟，尾行之术。","",true,0,1,false,false);
			AddGuideData(796,15,0,"笨蛋老虎？！你不是已经挂掉了吗？！","",false,3,0,false,false);
			AddGuideData(797,0,6,"每当丽花大人需要俺的时候，俺就一定会出现守护在您的身边！","",true,0,1,false,false);
			AddGuideData(798,15,0,"谁会需要你的守护啊！！笨蛋老虎！！","",false,3,0,false,false);
			AddGuideData(799,0,6,"！！有危险靠近，俺先回避一下，丽花大人，在您需要俺的时候只要呼唤俺的名字俺就一定会出现的！！","",true,0,1,false,false);
			AddGuideData(801,15,0,"最好再也不要出现了！！","",false,3,0,false,false);
			AddGuideData(802,0,16,"丽花大人，我闻到了虎次郎的味道，他刚刚在这附近吗？","",true,0,4,false,false);
			AddGuideData(803,15,0,"唉？他明明刚刚还在附近……","",false,4,0,false,false);
			AddGuideData(804,0,16,"真是让人不省心的家伙！！有伤在身不要乱动啊！！","",true,0,3,false,false);
			AddGuideData(805,0,4,"嘿嘿嘿！真有趣~","",true,0,4,false,false);

			AddGuideData(811,0,7,"……你也是来要夺走我所珍稀之物的么？","291",true,0,1,false,false);
			AddGuideData(812,0,16,"哼！偷袭我的老公的人就是你吧？","292",true,0,4,false,false);
			AddGuideData(813,0,7,"入侵者……不要破坏我的生活……不要夺走我所珍爱的人……","293",true,0,2,false,false);
			AddGuideData(814,0,16,"于是你伤害了我爱之人？触手被削掉了还会再长出来吧！？你应该感谢自己是只章鱼！","294",true,0,2,false,false);
			AddGuideData(815,0,7,"错的不是我，是这个世界！！","295",true,0,2,false,false);

			AddGuideData(821,0,7,"又要失去一切了么？我还是没能守护住……","296",true,0,2,false,false);
			AddGuideData(822,15,0,"少年哟，你不应一人承担起一切责任","297",false,1,0,false,false);
			AddGuideData(823,0,7,"不，是我能力的不足才导致遗忘乡的异化，如果我有能力阻止她的话！这一切就不会发生！","298",true,0,3,false,false);
			AddGuideData(824,15,0,"！汝所指之人，可是将幻之本带入到遗忘乡的人？","299",false,3,0,false,false);
			AddGuideData(825,0,7,"是她将幻之本散落出来，导致大量的妖怪受其影响而暴走！","300",true,0,2,false,false);
			AddGuideData(826,15,0,"可知此人是谁？","301",false,3,0,false,false);
			AddGuideData(827,0,7,"我并没有捕捉到，她是飞行系的妖怪，但是速度太快，如流星一般，只留下大量的幻之本从天而降，随后便消失无踪了……","302",true,0,3,false,false);
			AddGuideData(831,0,10,"琉璃，我已查明幻之本的源头，目标锁定在一艘战舰之上。（少内容）","303",true,0,1,false,false);
			AddGuideData(832,0,3,"我也有些头绪，但是，为什么你会找到我？","304",true,0,3,false,false);
			AddGuideData(833,0,10,"作为被选中者，我必须去终结这场混乱的根源！","305",true,0,2,false,false);
			AddGuideData(834,15,0,"就算没有汝的协助，此事吾等也自会处理。","306",false,1,0,false,false);
			AddGuideData(835,0,10,"确实，你们很强，但是这次的敌人是特别的，所以这回我会出手相助，对于你们来说岂不是雪中送炭？","307",true,0,2,false,false);
			AddGuideData(836,15,0,"……少年你这么臭屁也是蛮拼的！","308",false,4,0,false,false);
			AddGuideData(837,0,10,"所以琉璃，我需要你们传送的法术前往战舰之上，阻止事件的恶化。","309",true,0,1,false,false);
			AddGuideData(838,0,3,"丽花阁下，我们是否需要带他一同前往？","310",true,0,1,false,false);
			AddGuideData(839,15,0,"也罢，先看看他能有什么动作再作打算。","311",false,4,0,false,false);

			AddGuideData(851,15,0,"呜哇~！这里风好大！！","312",false,3,0,false,false);
			AddGuideData(852,0,3,"毕竟在移动的舰船之上，丽花阁下请多加小心。","313",true,0,1,false,false);
			AddGuideData(853,0,10,"两位此留步即可，我一定会抓住事件的主谋！","314",true,0,2,false,false);
			AddGuideData(854,0,10,"那么先行一步了！！哇啊~~！","315",true,0,1,false,false);
			AddGuideData(855,15,0,"……","316",false,4,0,false,false);
			AddGuideData(856,0,3,"……","317",true,0,1,false,false);
			AddGuideData(857,15,0,"被风吹下去了么……","318",false,4,0,false,false);

			AddGuideData(861,15,0,"哎嘿嘿~","",false,1,0,false,false);
			AddGuideData(862,0,3,"丽花阁下好像很开心的样子？","",true,0,4,false,false);
			AddGuideData(863,15,0,"终于到了最终决战的感觉，当然会抑制不住的兴奋！","",false,1,0,false,false);
			AddGuideData(864,0,3,"……丽花阁下，长久以来真的很感谢您的协助。","",true,0,4,false,false);
			AddGuideData(865,0,3,"因为我的失败召唤，将您从异世界召唤而来，却要肩负起拯救我们遗忘乡的重任。","",true,0,4,false,false);
			AddGuideData(866,0,3,"真的，很感谢您……","",true,0,4,false,false);
			AddGuideData(867,15,0,"说什么话呢，琉璃，能够拯救遗忘乡的除吾以外还会有谁？这是上天安排给吾的使命！要知道，吾可是救世主大人哦！！","",false,4,0,false,false);
			AddGuideData(868,0,3,"呵呵，正如丽花阁下所言。","",true,0,4,false,false);
			AddGuideData(869,15,0,"那么，最终决战！准备好了么！","",false,1,0,false,false);
			AddGuideData(871,0,3,"是的，丽花阁下，我们上吧！","",true,0,4,false,false);

			AddGuideData(881,15,0,"汝便是幻之本事件的始作俑者？","319",false,3,0,false,false);
			AddGuideData(882,0,17,"很有趣吧？！那个东西？","320",true,0,3,false,false);
			AddGuideData(883,15,0,"汝可知这些幻之本给遗忘乡带来多大的混乱么？大量的妖怪都因此而暴走！","321",false,3,0,false,false);
			AddGuideData(884,0,10,"哼……自制力弱的妖怪受其影响也没有办法……","322",true,0,1,false,false);
			AddGuideData(885,15,0,"喂喂~你还没有资格说别人……等等，你是怎么回来的？！","323",false,4,0,false,false);
			AddGuideData(886,0,10,"哼……我只是另寻捷径罢了。","324",true,0,2,false,false);
			AddGuideData(887,15,0,"明明是被风吹下去了还真敢说！","325",false,4,0,false,false);
			AddGuideData(888,0,10,"多说无益！月兔！速速将全部的幻之本销毁吧！","326",true,0,1,false,false);
			AddGuideData(889,0,17,"一群人来到我这里自顾自的大放厥词不说，竟敢还要对我指手画脚，我可要生气了哦！！","327",true,0,2,false,false);
			AddGuideData(891,0,17,"量子集束装置展开！！高压缩重力量子炮充能~~~发射！！！","328",true,0,1,false,false);
			AddGuideData(892,0,10,"哇啊~~~","329",true,0,1,false,false);
			AddGuideData(893,15,0,"又掉下去了……","330",false,4,0,false,false);
			AddGuideData(894,0,3,"丽花阁下注意前方！！","331",true,0,3,false,false);

			AddGuideData(901,15,0,"现在，该告诉我们，你是怎么将这些幻之本带到遗忘乡来的吧？","332",false,1,0,false,false);
			AddGuideData(902,0,17,"那些本子只不过是捡到的啦，我看过觉得十分有趣就拿来给大家分享的，谁会想到变成了这种结果嘛~~","333",true,0,1,false,false);
			AddGuideData(903,15,0,"这么说你也不清楚是谁将幻之本带到这个遗忘乡来的？","334",false,3,0,false,false);
			AddGuideData(904,0,17,"不知道呢~","335",true,0,1,false,false);
			AddGuideData(905,15,0,"唉~线索又丢失了。","336",false,2,0,false,false);
			AddGuideData(906,0,3,"丽花阁下请不要灰心，到现在为止我们已经解除了遗忘乡大多区域的危机，又终止了月兔继续扩散幻之本，已经控制了事件的发展，接下来只要找到幕后主使就可以彻底终结此次遗忘乡的混乱了！","337",true,0,4,false,false);
			AddGuideData(907,15,0,"如此看来，离事件的真相只有一步之遥了！","338",false,1,0,false,false);
			// 角色名
			mGuideDic.Add (1000, "镜音");
			mGuideDic.Add (1001, "卯雪结衣");
			mGuideDic.Add (1002, "琉璃");
			mGuideDic.Add (1003, "珊瑚");
			mGuideDic.Add (1004, "白百合");
			mGuideDic.Add (1005, "虎次郎");
			mGuideDic.Add (1006, "滑瓢鬼");
			mGuideDic.Add (1007, "鹤子");
			mGuideDic.Add (1008, "神主");
			mGuideDic.Add (1009, "双面狐");
			mGuideDic.Add (1010, "卑弥呼");
			mGuideDic.Add (1011, "夜雀");
			mGuideDic.Add (1012, "铃音");
			mGuideDic.Add (1013, "神乐丽花");
			mGuideDic.Add (1014, "一寸法师");
			mGuideDic.Add (1015, "月兔");
		}

		/// <summary>
		/// Adds the guide data.
		/// </summary>
		/// <param name="_id">_id.</param>
		/// <param name="_leftId">_left identifier.</param>
		/// <param name="_rightId">_right identifier.</param>
		/// <param name="_sayStr">_say string.</param>
		/// <param name="_soundName">_sound name.</param>
		/// <param name="_whoSay">If set to <c>true</c> _who say.</param>
		/// <param name="_leftFaceId">_left face identifier.</param>
		/// <param name="_rightFaceId">_right face identifier.</param>
		/// <param name="_isLeftTween">If set to <c>true</c> _is left tween.</param>
		/// <param name="_isRightTween">If set to <c>true</c> _is right tween.</param>
		public void AddGuideData (int _id, int _leftId, int _rightId, string _sayStr, string _soundName = "", bool _whoSay = false, int _leftFaceId = 1, int _rightFaceId = 1, bool _isLeftTween = false, bool _isRightTween = false)
		{
			// Only the first call for an id is kept. A later call with the same id is skipped
			// silently, without throwing or replacing. To correct a line, edit its existing call
			// rather than adding another with the same id.
			if (!mGuideData.ContainsKey (_id)) {
				// The values are boxed into object in parameter order: index 0 is _leftId and
				// index 8 is _isRightTween. A reader must cast them back by position, for example
				// (bool)tData[4] for _whoSay. The id itself becomes the key and is not stored in
				// the array.
				object[] tData = { _leftId, _rightId, _sayStr, _soundName, _whoSay, _leftFaceId, _rightFaceId, _isLeftTween, _isRightTween };
				// The method is public, so code outside Init can also add entries under ids not
				// yet present. Ids that Init has already added cannot be replaced through this
				// method.
				mGuideData.Add (_id, tData);
			}
		}

	}
}
