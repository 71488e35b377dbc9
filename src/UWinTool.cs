/*
 * Static helpers that build pop-ups on top of a parent container: confirmation boards, floating
 * prompts, info boxes, reward grids, item cards and star rows, plus unit sorting and a
 * guide-condition query. Board-style pop-ups go through CreateBoard, which makes a panel at the
 * given depth with a full-screen cover and a background. Their buttons come from AddButton, whose
 * clicks by default destroy the board through Close before running the callback. Floating text
 * removes itself through delayed callbacks. The public static sortStyle is shared state read by
 * every SortUnit call, and LoserGuideCondition reads the current team from
 * Dt.inst.chooseFightTeamer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace mivitia.VeldeTor
{
	// 通用弹框与小工具：确认框、飘字、奖励展示、卡片、星级、排序
	public class UWinTool
	{
		const string ATLAS = "internalNGUI/Atlas/Base/Base";
		const string ATLAS_TXT = "internalNGUI/Atlas/Text/Text";
		public const string BTN_SURE = "btnSure";
		public const string BTN_CANCEL = "btnCancel";
		public const string BTN_SELL = "btnSell";

		public static RgContainer mBuyPetBoxCont;            //购买宠物栏位弹框
		/// <summary>
		/// Changing sortStyle changes the order produced by every later SortUnit call.
		/// </summary>
		public static Cf.UnitSort sortStyle = Cf.UnitSort.StrengthSort;

		#region 弹框基础
		//遮罩+底板, 点遮罩时关闭并回调 _close
		static RgContainer CreateBoard(RgContainer _parent, int _depth, float _w, float _h, bool _coverClose, MDele.MCallback _close, float _x = 0, float _y = 0, float _z = 0)
		{
			RgContainer tCont = RgCreator.CreateContainer(_parent, "mAlertCont", _x, _y, 0, _z);
			// Depth and sortingOrder both take _depth; ShowSubmitAlert later raises sortingOrder
			// for top-most boards.
			tCont.SetPanel(false).depth = _depth;
			tCont.SetPanel(false).sortingOrder = _depth;
			RgSprite tCover = UtilUI.CreateCoverLayer(tCont, 101);
			// The cover is offset by the board's negated position, so it stays centred on the
			// parent when the board is placed off-centre.
			tCover.X = -_x;
			tCover.Y = -_y;
			// When _coverClose is set, tapping outside takes the same path as a button: it
			// destroys the board and runs _close.
			if (_coverClose)
			{
				tCover.GetEventLis(false, false).onClick += delegate (GameObject _go)
				{
					Close(tCont, _close);
				};
			}
			RgSprite tBg = RgCreator.CreateSprite(tCont, ATLAS, "panel_bg_7", 0, 0, 1, UIWidget.Pivot.Center);
			tBg.SetStyle(UIBasicSprite.Type.Sliced);
			tBg.SetWH(_w, _h);
			tBg.GetCollider();
			UtilUI.WinScaleEffect2(tCont, tCont);
			return tCont;
		}

		static void Close(RgContainer _cont, MDele.MCallback _call)
		{
			// The board is destroyed first and the callback runs afterwards; a null callback only
			// closes.
			UtilG.Destory(_cont);
			if (_call != null)
			{
				_call();
			}
		}

		//按钮: 点击先关闭弹框再回调
		static UIEventListener AddButton(RgContainer _cont, string _name, string _text, float _x, float _y, MDele.MCallback _call, bool _close = true)
		{
			RgSprite tBtn = RgCreator.CreateSprite(_cont, ATLAS, "bg_3", _x, _y, 5, UIWidget.Pivot.Center);
			tBtn.go.name = _name;
			// The pressed overlay starts hidden and is shown only while the button is held.
			RgSprite tPressed = RgCreator.CreateSprite(_cont, ATLAS, "btn_3", _x, _y, 6, UIWidget.Pivot.Center);
			tPressed.active = false;
			RgCreator.CreateSprite(_cont, ATLAS_TXT, _text, _x, _y, 7, UIWidget.Pivot.Center);
			UIEventListener tLis = tBtn.GetEventLis(false, true);
			tLis.onPress += delegate (GameObject _go, bool _press)
			{
				// The null check skips the toggle once the overlay's object is gone, as happens
				// after Close has destroyed the board.
				if (tPressed.go != null) tPressed.active = _press;
			};
			tLis.onClick += delegate (GameObject _go)
			{
				// With _close false the board stays open and only the callback runs.
				if (_close) Close(_cont, _call);
				else if (_call != null) _call();
			};
			return tLis;
		}

		//按样式放按钮: 1确认 2确认+取消 4前往+取消
		static void AddButtons(RgContainer _cont, int _style, float _y, MDele.MCallback _sure, MDele.MCallback _cancel, string _sureText = "queren")
		{
			// Style 1 or below gives one centred button. Any other style places confirm at -110
			// and cancel at 110, and style 4 swaps the confirm text for "qianwang".
			if (_style <= 1)
			{
				AddButton(_cont, BTN_SURE, _sureText, 0, _y, _sure);
				return;
			}
			AddButton(_cont, BTN_SURE, _style == 4 ? "qianwang" : _sureText, -110, _y, _sure);
			AddButton(_cont, BTN_CANCEL, "quxiao", 110, _y, _cancel);
		}
		#endregion

		#region 确认框
		// _style 0自动(有确认回调则两键) 1单键 2确认取消 4前往取消; _coverClose 点遮罩关闭; _top 置于最前
		public static RgContainer ShowSubmitAlert(RgContainer _parent, string _text, int _depth = 10, MDele.MCallback _sure = null, MDele.MCallback _cancel = null, int _style = 0, bool _coverClose = true, bool _top = false)
		{
			if (_style == 0)
			{
				// Style 0 picks two buttons when a confirm callback exists, and a single button
				// otherwise.
				_style = _sure != null ? 2 : 1;
			}
			//没有父容器(如断网层未建)时挂在主界面上
			if (_parent == null) _parent = UI.instance.uMain;
			// Tapping the cover runs _sure for a single-button board and _cancel otherwise, so it
			// does what the lone or cancel button would. _top also moves the board to z -2000.
			RgContainer tCont = CreateBoard(_parent, _depth, 666, 300, _coverClose, _style == 1 ? _sure : _cancel, 0, 0, _top ? -2000f : 0f);
			if (_top)
			{
				// Overrides the sortingOrder set by CreateBoard, putting the board 1000 above its
				// depth.
				tCont.SetPanel(false).sortingOrder = _depth + 1000;
			}
			RgLabel tLabel = RgCreator.CreateText(tCont, _text, 0, 25, 5, 30);
			tLabel.SetMaxWidth(550);
			tLabel.SetOutline();
			AddButtons(tCont, _style, -90, _sure, _cancel);
			return tCont;
		}

		//带宠物头像的确认框
		public static RgContainer ShowSubmitAlertPetItem(RgContainer _parent, RDUnit _unit, string _text, int _depth, MDele.MCallback _sure)
		{
			// The cover does not close this board; only its single button does.
			RgContainer tCont = CreateBoard(_parent, _depth, 666, 340, false, null);
			if (_unit != null)
			{
				UtilIcon.GetUnitIconImage(_unit, tCont, 0, 70, 3, 1, 0, null, null, false);
				GetUnitStar(_unit, tCont, -28, 98, 8, 0, 22, false);
			}
			RgLabel tLabel = RgCreator.CreateText(tCont, _text, 0, -25, 5, 30);
			tLabel.SetMaxWidth(550);
			tLabel.SetOutline();
			AddButtons(tCont, 1, -110, _sure, null);
			return tCont;
		}

		//花费确认框: 文字 Lang(2, 702+_style) 带货币图标
		public static RgContainer SaleSurePanel(RgContainer _parent, int _price, Cf.ItemKindEnum _kind, int _style, int _depth, MDele.MCallback _sure, MDele.MCallback _cancel = null)
		{
			RgContainer tCont = CreateBoard(_parent, _depth, 666, 300, true, _cancel);
			// The text id is 702 + _style, so the magic shop's refresh call with style 4 reads id
			// 706, with the price as the extra argument.
			RgLabel tLabel = RgCreator.CreateText(tCont, Lang.inst().Get(2, 702 + _style, _price), 0, 25, 5, 30);
			tLabel.SetMaxWidth(550);
			tLabel.SetOutline();
			// The currency icon sits 24 past half the label's width, measured from the centre.
			RgSprite tIcon = RgCreator.CreateSprite(tCont, ATLAS, KindIcon(_kind), tLabel.Width / 2 + 24, 25, 6, UIWidget.Pivot.Center);
			tIcon.SetWH(36, 36);
			// There are always two buttons whatever _style is; _style only selects the text.
			AddButtons(tCont, 2, -90, _sure, _cancel);
			return tCont;
		}

		static string KindIcon(Cf.ItemKindEnum _kind)
		{
			switch (_kind)
			{
				case Cf.ItemKindEnum.Gem: return UtilUI.GetPngByIdSmall((int)Cf.DropInfoTypeEnum.crystal);
				case Cf.ItemKindEnum.Power: return UtilUI.GetPngByIdSmall((int)Cf.DropInfoTypeEnum.power);
				case Cf.ItemKindEnum.PVPPower: return UtilUI.GetPngByIdSmall(2004);
				case Cf.ItemKindEnum.Honor: return UtilUI.GetPngByIdSmall(2006);
				// Any kind not listed, Gold included, gets the gold icon.
				default: return UtilUI.GetPngByIdSmall((int)Cf.DropInfoTypeEnum.gold);
			}
		}
		#endregion

		#region 飘字与提示
		//飘字: 上浮后淡出消失
		public static RgContainer ShowTextPrompt(RgContainer _parent, string _text, int _depth = 10, float _y = 0)
		{
			// The prompt is placed at z -1000, and its panel depth and sortingOrder are 100 above
			// the given depth.
			RgContainer tCont = RgCreator.CreateContainer(_parent, "mTextPrompt", 0, _y, 0, -1000f);
			tCont.SetPanel(false).depth = _depth + 100;
			tCont.SetPanel(false).sortingOrder = _depth + 100;
			RgLabel tLabel = RgCreator.CreateText(tCont, _text, 0, 0, 2, 26);
			tLabel.SetMaxWidth(700);
			tLabel.SetOutline();
			RgSprite tBg = RgCreator.CreateSprite(tCont, ATLAS, "panel_bg_15", 0, 0, 1, UIWidget.Pivot.Center);
			tBg.SetStyle(UIBasicSprite.Type.Sliced);
			tBg.SetWH(tLabel.Width + 80, tLabel.Height + 24);
			// It rises 80 over 1.2 s and starts a 0.4 s fade at 1 s. The fade ends at 1.4 s,
			// before the container is destroyed at 1.5 s.
			tCont.SetTweenPos(0, 80, 1.2f, UITweener.Style.Once);
			tCont.RegisterDelay(delegate ()
			{
				tLabel.SetTweenTowardAlpha(0, 0.4f, UITweener.Style.Once);
				tBg.SetTweenTowardAlpha(0, 0.4f, UITweener.Style.Once);
			}, 1f);
			tCont.RegisterDelay(delegate ()
			{
				UtilG.Destory(tCont);
			}, 1.5f);
			return tCont;
		}

		//按钮上方的小提示, 一秒后消失
		public static void ShowTextTip(RgContainer _parent, string _text, float _x, float _y)
		{
			RgContainer tCont = RgCreator.CreateContainer(_parent, "mTextTip", _x, _y, 20);
			RgLabel tLabel = RgCreator.CreateText(tCont, _text, 0, 0, 2, 22);
			RgSprite tBg = RgCreator.CreateSprite(tCont, ATLAS, "panel_bg_15", 0, 0, 1, UIWidget.Pivot.Center);
			tBg.SetStyle(UIBasicSprite.Type.Sliced);
			tBg.SetWH(tLabel.Width + 40, 40);
			// There is no tween; the tip is simply destroyed after 1 s.
			tCont.RegisterDelay(delegate ()
			{
				UtilG.Destory(tCont);
			}, 1f);
		}

		//带标题的说明框
		public static RgContainer ShowTextInfo(string _text, RgContainer _parent, float _x, float _y, int _depth, string _title)
		{
			RgContainer tCont = RgCreator.CreateContainer(_parent, "mTextInfo", _x, _y, _depth);
			RgLabel tTitle = RgCreator.CreateText(tCont, _title, 0, 30, 3, 24, UIWidget.Pivot.Center, 0, 0xF39800FF);
			RgLabel tLabel = RgCreator.CreateText(tCont, _text, 0, -10, 3, 20);
			tLabel.SetMaxWidth(360);
			RgSprite tBg = RgCreator.CreateSprite(tCont, ATLAS, "panel_bg_15", 0, 10, 1, UIWidget.Pivot.Center);
			tBg.SetStyle(UIBasicSprite.Type.Sliced);
			// The background width is the wider of the title and the text plus 50. The height adds
			// 80 to the text height to leave room for the title.
			tBg.SetWH(Mathf.Max(tTitle.Width, tLabel.Width) + 50, tLabel.Height + 80);
			return tCont;
		}

		//技能说明, 参数 "depth/x/y/name/desc"
		public static RgContainer ShowSkillDesc(string _param, RgContainer _parent)
		{
			// Splits on the first character of Cf.SLASH and needs five parts, in order: depth, x,
			// y, title, text. Fewer parts cause an index-out-of-range exception.
			string[] tArr = _param.Split(Cf.SLASH[0]);
			return ShowTextInfo(tArr[4], _parent, UtilG.Float(tArr[1]), UtilG.Float(tArr[2]), UtilG.Int(tArr[0]), tArr[3]);
		}

		//精髓说明
		public static RgContainer ShowEssInfo(RDEssence _ess, RgContainer _parent, float _x, float _y, int _depth)
		{
			RgContainer tCont = ShowTextInfo(_ess.desc, _parent, _x, _y, _depth, _ess.name);
			KeyValuePair<string, string> tIcon = EssIcon(_ess);
			RgSprite tSprite = RgCreator.CreateSprite(tCont, tIcon.Value, tIcon.Key, 0, 80, 4, UIWidget.Pivot.Center);
			tSprite.SetWH(50, 50);
			return tCont;
		}

		//物品说明
		public static RgContainer ItemDesc(RgContainer _parent, RDItem _item, float _x, float _y)
		{
			return ShowTextInfo(_item.desc, _parent, _x, _y, 5, _item.name);
		}

		//精髓图标: key 图名, value 图集
		public static KeyValuePair<string, string> EssIcon(RDEssence _ess)
		{
			// The key is the sprite name built from the kind's numeric value and lv; the value is
			// the atlas path.
			return new KeyValuePair<string, string>("icon_ess_" + (int)_ess.kind + "_" + _ess.lv, "internalNGUI/Atlas/IconItem/IconItem");
		}

		//职能类型名
		public static string FunType(Cf.AtkOrDef _kind)
		{
			switch (_kind)
			{
				case Cf.AtkOrDef.Material: return Lang.inst().Get(2, 214);
				case Cf.AtkOrDef.Attack: return Lang.inst().Get(2, 215);
				case Cf.AtkOrDef.Power: return Lang.inst().Get(2, 216);
				case Cf.AtkOrDef.Aid: return Lang.inst().Get(2, 217);
				case Cf.AtkOrDef.Defence: return Lang.inst().Get(2, 218);
				case Cf.AtkOrDef.Doctor: return Lang.inst().Get(2, 222);
				default: return string.Empty;
			}
		}

		//五行相克图: 箭头由克制方指向被克方, 点击关闭
		public static RgContainer ShowElementRestraint(MDele.MCallback _close)
		{
			// Hung on UI.instance.uMain at depth 300 whatever the caller; both the cover and the
			// button run _close.
			RgContainer tCont = CreateBoard(UI.instance.uMain, 300, 666, 520, true, _close);
			Cf.ElementEnum[] tArr = { Cf.ElementEnum.Water, Cf.ElementEnum.Fire, Cf.ElementEnum.Wind, Cf.ElementEnum.Light, Cf.ElementEnum.Dark };
			Vector2[] tPos = { new Vector2(-150, 120), new Vector2(150, 120), new Vector2(0, -60), new Vector2(-150, -150), new Vector2(150, -150) };
			for (int i = 0; i < tArr.Length; i++)
			{
				RgCreator.CreateSprite(tCont, ATLAS, "element_" + Cf.GetTexSuffixByElement(tArr[i]), tPos[i].x, tPos[i].y, 4, UIWidget.Pivot.Center);
				for (int j = 0; j < tArr.Length; j++)
				{
					// An arrow is drawn for each ordered pair whose CheckAdditiveEffect result is
					// exactly 1, placed at the midpoint of the two positions.
					if (i == j || Cf.CheckAdditiveEffect(tArr[i], tArr[j]) != 1) continue;
					Vector2 tDir = tPos[j] - tPos[i];
					RgSprite tArrow = RgCreator.CreateSprite(tCont, ATLAS, "flag_1", tPos[i].x + tDir.x * 0.5f, tPos[i].y + tDir.y * 0.5f, 3, UIWidget.Pivot.Center);
					// The rotation is the direction's angle in degrees. A pair from Water at
					// (-150,120) to Fire at (150,120) would give direction (300,0), midpoint
					// (0,120) and an angle of 0.
					tArrow.tf.localEulerAngles = new Vector3(0, 0, (float)Math.Atan2(tDir.y, tDir.x) * Mathf.Rad2Deg);
				}
			}
			AddButtons(tCont, 1, -230, _close, null);
			return tCont;
		}
		#endregion

		#region 奖励
		//奖励展示: 物品/宠物/符文 网格, 确认后回调
		public static RgContainer GetSpeacialAward(SpeacialAward _kind, List<object> _list, RgContainer _parent, MDele.MCallback _finish = null, float _x = 0, float _y = 0, int _depth = 20, float _z = 0)
		{
			// Non-positive depths fall back to 20.
			if (_depth <= 0) _depth = 20;
			int tCount = _list == null ? 0 : _list.Count;
			// There are five icons per row and at least one row: 7 items make 2 rows and a board
			// 420 high.
			int tRows = Mathf.Max(1, (tCount + 4) / 5);
			RgContainer tCont = CreateBoard(_parent, _depth, 666, 200 + tRows * 110, false, _finish, _x, _y, _z);
			string[] tTitles = { Lang.inst().Get(2, 206), Lang.inst().Get(2, 61), Lang.inst().Get(2, 234), Lang.inst().Get(2, 70) };
			// The title is picked from these four strings by the kind's numeric value.
			RgCreator.CreateText(tCont, tTitles[(int)_kind], 0, 50 + tRows * 55, 5, 30, UIWidget.Pivot.Center, 0, 0xFAECBBFF);
			for (int i = 0; i < tCount; i++)
			{
				// tInRow is the count in the item's own row, so a partial row centres. With 7
				// items, items 5 and 6 sit at x -55 and 55, while the first row spans -220 to 220.
				int tInRow = Mathf.Min(5, tCount - i / 5 * 5);
				float tX = (i % 5 - (tInRow - 1) / 2f) * 110;
				// Rows step 110 downward from (tRows - 1) * 55 + 10: with 2 rows the first sits at
				// 65 and the second at -45.
				float tY = (tRows - 1) * 55 - i / 5 * 110 + 10;
				AddAwardIcon(tCont, _list[i], tX, tY);
			}
			// The button drops 55 per row. This board's cover does not close it, so the button is
			// the only way to reach _finish.
			AddButtons(tCont, 1, -40 - tRows * 55, _finish, null);
			return tCont;
		}

		static void AddAwardIcon(RgContainer _cont, object _award, float _x, float _y)
		{
			// Objects of any other type draw nothing but still take a grid cell.
			if (_award is RDItem)
			{
				RDItem tItem = (RDItem)_award;
				RgContainer tIcon = UtilIcon.GetItemIcon(_cont, tItem, _x, _y, 3);
				RgCreator.CreateText(tIcon, "NGUI/Font/num", "x" + tItem.count, 34.6f, -28.4f, 5, 20, UIWidget.Pivot.Right, 0, 0xFAECBBFF);
			}
			else if (_award is RDUnit)
			{
				RDUnit tUnit = (RDUnit)_award;
				UtilIcon.GetUnitIconImage(tUnit, _cont, _x, _y, 3, 1, 0, null, null, false);
				GetUnitStar(tUnit, _cont, _x - 28, _y + 28, 8, 0, 18, false);
			}
			else if (_award is RDRune)
			{
				UtilIcon.GetRuneItem2(_cont, (RDRune)_award, _x, _y, 3);
			}
			else if (_award is RDEssence)
			{
				RDEssence tEss = (RDEssence)_award;
				KeyValuePair<string, string> tName = EssIcon(tEss);
				RgCreator.CreateSprite(_cont, tName.Value, tName.Key, _x, _y, 3, UIWidget.Pivot.Center).SetWH(80, 80);
				RgCreator.CreateText(_cont, "NGUI/Font/num", "x" + tEss.num, _x + 34.6f, _y - 28.4f, 5, 20, UIWidget.Pivot.Right, 0, 0xFAECBBFF);
			}
		}

		//单项奖励飘字: flag 1友情点 6铜币
		public static void GetSingleAward(RDMail.Award _award, RgContainer _parent)
		{
			// Flags other than 1 and 6 use the award's own title.
			string tName = _award.flag == 1 ? Lang.inst().Get(1, 3) : _award.flag == 6 ? Lang.inst().Get(1, 2) : _award.title;
			ShowTextPrompt(_parent, tName + " +" + _award.num, 20);
		}

		//试炼塔奖励图标: 类型见 UShiLianTaTool.SetOneMes
		public static RgSprite SetOneMesJL(RgContainer _cont, int _type, int _id, int _num)
		{
			RgSprite tFrame = RgCreator.CreateSprite(_cont, ATLAS, "frame_3", 0, 0, 1, UIWidget.Pivot.Center);
			// Index 0 is null because the type check starts at 1; types 1 to 6 map straight to
			// these sprite names.
			string[] tIcons = { null, "item_6", "pvp_icon", "start_icon", "physical_icon", "gem_icon", "gold_icon" };
			if (_type >= 1 && _type <= 6)
			{
				RgCreator.CreateSprite(_cont, ATLAS, tIcons[_type], 0, 5, 2, UIWidget.Pivot.Center);
			}
			else if (_type == 7)
			{
				RDUnit tUnit = RDUnit.GetBaseByKindId(_id);
				if (tUnit != null)
				{
					UtilIcon.GetUnitIconImage(tUnit, _cont, 0, 0, 2, 1, 0, null, null, false);
					GetUnitStar(tUnit, _cont, -25, 30, 4, 0, 12);
				}
			}
			else if (_type == 8)
			{
				RgCreator.CreateSprite(_cont, "internalNGUI/Atlas/IconItem/IconItem", "icon_award_" + _id, 0, 0, 2, UIWidget.Pivot.Center);
			}
			else if (_type == 9)
			{
				// Type 9 draws a rune built here with a fixed set, quality and slot, independent
				// of _id.
				RDRune tRune = new RDRune();
				tRune.runeSet = RDRune.RuneSet.YongSheng;
				tRune.quality = RDRune.RuneQuality.Good;
				tRune.runeIdx = RDRune.RuneIdx.Up;
				UtilIcon.GetRuneItem2(_cont, tRune, 0, 0, 2);
			}
			// Types outside 1 to 9 leave only the frame, and the count label still appears when
			// _num is positive.
			if (_num > 0)
			{
				RgCreator.CreateText(_cont, "NGUI/Font/num", "x" + _num, 37, -29, 12, 18, UIWidget.Pivot.Right, 0, 0xFAECBBFF);
			}
			return tFrame;
		}
		#endregion

		#region 卡片
		//卡片面板: style 1 单键(确定->_left), 2 出售(_left)+确定(_right)
		static RgContainer CreateCard(RgContainer _parent, MDele.MCallback _left, MDele.MCallback _right, int _style, float _x, float _y, int _depth, bool _coverClose, float _z, string _name, string _desc)
		{
			// The cover runs the same callback as the confirm button: _left for single-button
			// cards and _right for sell-and-confirm cards.
			MDele.MCallback tClose = _style <= 1 ? _left : _right;
			RgContainer tCont = CreateBoard(_parent, _depth, 520, 560, _coverClose, tClose, _x, _y, _z);
			RgCreator.CreateText(tCont, _name, 0, 240, 5, 28, UIWidget.Pivot.Center, 0, 0xFAECBBFF);
			RgLabel tDesc = RgCreator.CreateText(tCont, _desc, 0, -110, 5, 20, UIWidget.Pivot.Center, 0, 0xFAECBBFF);
			tDesc.SetMaxWidth(440);
			if (_style <= 1)
			{
				AddButtons(tCont, 1, -220, _left, null);
			}
			else
			{
				AddButton(tCont, BTN_SELL, "chushou", -110, -220, _left);
				AddButton(tCont, BTN_SURE, "queren", 110, -220, _right);
			}
			return tCont;
		}

		//宠物卡片
		public static RgContainer ShowMonsterCard(RgContainer _parent, MDele.MCallback _left, MDele.MCallback _right, int _style, int _num, float _x, float _y, int _depth, RDUnit _unit, bool _coverClose = true, float _z = 0)
		{
			RgContainer tCont = CreateCard(_parent, _left, _right, _style, _x, _y, _depth, _coverClose, _z, _unit.name, _unit.desc);
			UtilIcon.GetUnitIconImage(_unit, tCont, 0, 130, 3, 1.4f, 0, null, null, false);
			RgCreator.CreateSprite(tCont, ATLAS, "element_" + Cf.GetTexSuffixByElement(_unit.element), -200, 240, 5, UIWidget.Pivot.Center);
			GetUnitStar(_unit, tCont, -40, 50, 6, 0, 22);
			// Each stat shows its current value when positive and the base value otherwise. Hp,
			// atk and def are cast to int, while atkSpeed is shown as is.
			string tInfo = Lang.inst().Get(1, 10) + " " + _unit.lv + "/" + _unit.lvMax
				+ "\n" + Lang.inst().Get(1, 11) + " " + (int)Val(_unit.hp, _unit.hpBase) + "    " + Lang.inst().Get(1, 12) + " " + (int)Val(_unit.atk, _unit.atkBase)
				+ "\n" + Lang.inst().Get(1, 13) + " " + (int)Val(_unit.def, _unit.defBase) + "    " + Lang.inst().Get(1, 14) + " " + Val(_unit.atkSpeed, _unit.atkSpeedBase);
			RgCreator.CreateText(tCont, tInfo, 0, -20, 5, 22, UIWidget.Pivot.Center, 0, 0xFAECBBFF);
			// The sell-price line appears only on the two-button style.
			if (_style > 1)
			{
				RgCreator.CreateText(tCont, Lang.inst().Get(2, 227, _unit.sell), 0, -165, 5, 20, UIWidget.Pivot.Center, 0, 0xFAECBBFF);
			}
			AddNum(tCont, _num);
			return tCont;
		}

		static float Val(float _value, float _base)
		{
			return _value > 0 ? _value : _base;
		}

		static void AddNum(RgContainer _cont, int _num)
		{
			// Counts of 1 or less show no label.
			if (_num > 1)
			{
				RgCreator.CreateText(_cont, "NGUI/Font/num", "x" + _num, 80, 90, 6, 24, UIWidget.Pivot.Left, 0, 0xFAECBBFF);
			}
		}

		//精髓卡片
		public static RgContainer ShowEssence(RgContainer _parent, MDele.MCallback _left, MDele.MCallback _right, int _style, int _num, float _x, float _y, int _depth, RDEssence _ess)
		{
			RgContainer tCont = CreateCard(_parent, _left, _right, _style, _x, _y, _depth, true, 0, _ess.name, _ess.desc);
			KeyValuePair<string, string> tIcon = EssIcon(_ess);
			RgCreator.CreateSprite(tCont, tIcon.Value, tIcon.Key, 0, 110, 4, UIWidget.Pivot.Center).SetWH(100, 100);
			// Shows the larger of the passed count and the essence's own num.
			AddNum(tCont, Mathf.Max(_num, _ess.num));
			return tCont;
		}

		//物品卡片
		public static RgContainer ShowItem(RgContainer _parent, MDele.MCallback _left, MDele.MCallback _right, int _style, int _num, float _x, float _y, int _depth, RDItem _item)
		{
			// The base entry found by id supplies the description and sell price, and the name
			// falls back to the id lookup when the item has none.
			RDItem tBase = RDItem.GetById(_item.id);
			string tName = string.IsNullOrEmpty(_item.name) ? RDItem.GetNameById(_item.id) : _item.name;
			RgContainer tCont = CreateCard(_parent, _left, _right, _style, _x, _y, _depth, true, 0, tName, tBase != null ? tBase.desc : _item.desc);
			UtilIcon.GetItemIcon(tCont, _item, 0, 110, 4, true, 1.2f);
			// Without a base entry no sell price is shown, even on the sell style.
			if (_style > 1 && tBase != null)
			{
				RgCreator.CreateText(tCont, Lang.inst().Get(2, 204, tBase.sellPrice), 0, -165, 5, 20, UIWidget.Pivot.Center, 0, 0xFAECBBFF);
			}
			AddNum(tCont, Mathf.Max(_num, _item.count));
			return tCont;
		}

		//符文卡片
		public static RgContainer ShowRune(RgContainer _parent, MDele.MCallback _left, MDele.MCallback _right, int _style, int _num, float _x, float _y, int _depth, RDRune _rune, bool _coverClose = true)
		{
			RgContainer tCont = CreateCard(_parent, _left, _right, _style, _x, _y, _depth, _coverClose, 0, UtilText.RuneName(_rune, true), "+" + _rune.strenLv);
			UtilIcon.GetRuneItem2(tCont, _rune, 0, 110, 4);
			if (_style > 1)
			{
				RgCreator.CreateText(tCont, Lang.inst().Get(2, 227, _rune.salePrice), 0, -165, 5, 20, UIWidget.Pivot.Center, 0, 0xFAECBBFF);
			}
			AddNum(tCont, _num);
			return tCont;
		}

		//立绘: _kind 人物编号, _line 台词编号, _flip 镜像
		public static PetPainted CreatPetPainted(RgContainer _parent, float _x, float _y, int _depth, int _kind, int _line, bool _showName = true, int _frameStyle = 2, bool _flip = false)
		{
			return PetPainted.Create(_parent, _x, _y, _depth, _kind, _line, _showName, _frameStyle, _flip);
		}
		#endregion

		#region 星级
		// _wake 0按宠物 1未觉醒 2觉醒 3不可觉醒; _gap false时星星紧凑叠放
		public static RgContainer GetUnitStar(RDUnit _unit, RgContainer _parent, float _x, float _y, int _depth, int _wake = 0, int _size = 22, bool _gap = true)
		{
			RgContainer tCont = RgCreator.CreateContainer(_parent, "mStarCont", _x, _y, _depth);
			// The unit counts as woken when _wake is 2, or when _wake is 0 and wakeFromID is
			// positive; _wake 1 and 3 count as not woken.
			bool tWake = _wake == 2 || (_wake == 0 && _unit.wakeFromID > 0);
			// Stars above 5 wrap around: star 7 draws 2 stars, and any star above 5 uses "star_6"
			// even when not woken.
			int tStar = _unit.star > 5 ? _unit.star - 5 : _unit.star;
			string tName = tWake || _unit.star > 5 ? "star_6" : "star_5";
			// Without the gap, stars step by 0.6 of their size and overlap: size 22 gives a step
			// of 13.2.
			float tStep = _gap ? _size : _size * 0.6f;
			for (int i = 0; i < tStar; i++)
			{
				RgSprite tSprite = RgCreator.CreateSprite(tCont, ATLAS, tName, i * tStep, 0, i, UIWidget.Pivot.Center);
				tSprite.SetWH(_size, _size);
			}
			return tCont;
		}

		//完整星位: 五个星位, 未达到的为空星
		public static RgContainer GetUnitStarWhole(RDUnit _unit, RgContainer _parent, float _x, float _y, int _depth, int _wake = 0, int _size = 22, bool _gap = true)
		{
			RgContainer tCont = GetUnitStar(_unit, _parent, _x, _y, _depth, _wake, _size, _gap);
			float tStep = _gap ? _size : _size * 0.6f;
			// Fills the remaining positions up to 5 with "star_7", starting after the drawn ones:
			// star 7 draws 2 stars, then empty stars at positions 2 to 4.
			for (int i = _unit.star > 5 ? _unit.star - 5 : _unit.star; i < 5; i++)
			{
				RgSprite tSprite = RgCreator.CreateSprite(tCont, ATLAS, "star_7", i * tStep, 0, i, UIWidget.Pivot.Center);
				tSprite.SetWH(_size, _size);
			}
			return tCont;
		}
		#endregion

		#region 排序与引导条件
		//按 sortStyle 排序, 主要同伴在前, 返回新列表
		public static List<RDUnit> SortUnit(List<RDUnit> _list)
		{
			// Sorts a copy, so the caller's list is untouched; a null list gives an empty one.
			List<RDUnit> tList = _list == null ? new List<RDUnit>() : new List<RDUnit>(_list);
			List<RDUnit> tRecent = Dt.inst.chooseFightTeamer;
			tList.Sort(delegate (RDUnit _a, RDUnit _b)
			{
				// A higher leader value always comes first, before any sortStyle rule applies.
				int tRet = _b.leader.CompareTo(_a.leader);
				if (tRet != 0) return tRet;
				switch (sortStyle)
				{
					case Cf.UnitSort.StrengthSort:
						// Strength puts higher lv first, then higher star. Evolve puts star first,
						// then lv. Element puts the lower element value first, then higher star.
						tRet = Compare(_b.lv, _a.lv, _b.star, _a.star);
						break;
					case Cf.UnitSort.EvolveSort:
						tRet = Compare(_b.star, _a.star, _b.lv, _a.lv);
						break;
					case Cf.UnitSort.ElementSort:
						tRet = Compare((int)_a.element, (int)_b.element, _b.star, _a.star);
						break;
					case Cf.UnitSort.RecentUseSort:
						// Units in the current team come first in team order. All others share
						// int.MaxValue and fall through to the id tie-break.
						tRet = Compare(RecentIdx(tRecent, _a), RecentIdx(tRecent, _b), 0, 0);
						break;
				}
				// The final tie-break puts higher ids first, so distinct ids give an order
				// independent of the input order.
				return tRet != 0 ? tRet : _b.id.CompareTo(_a.id);
			});
			return tList;
		}

		static int Compare(int _a1, int _b1, int _a2, int _b2)
		{
			int tRet = _a1.CompareTo(_b1);
			return tRet != 0 ? tRet : _a2.CompareTo(_b2);
		}

		static int RecentIdx(List<RDUnit> _team, RDUnit _unit)
		{
			int tIdx = _team.FindIndex(delegate (RDUnit _u) { return _u.id == _unit.id; });
			// Absent units map to int.MaxValue, so they sort last and can be tested for as not
			// being in the team.
			return tIdx < 0 ? int.MaxValue : tIdx;
		}

		//防守阵容按上阵顺序
		public static void SortDefenceUnit(List<RDUnit> _list)
		{
			_list.Sort(delegate (RDUnit _a, RDUnit _b)
			{
				// Sorts in place, lowest defenceSort first.
				return _a.defenceSort.CompareTo(_b.defenceSort);
			});
		}

		// 战败引导条件, 返回 {样式, 宠物, 符文}: 3 强化出战宠物的符文, 2 换上比出战宠物星级更高的宠物, 1 去强化
		// _kind 0 按优先级选择, 2/3 只取该样式
		public static object[] LoserGuideCondition(int _kind)
		{
			List<RDUnit> tTeam = Dt.inst.chooseFightTeamer;
			if (_kind == 0 || _kind == 3)
			{
				// Picks the first team unit that has runes, together with its lowest-strenLv rune.
				// On ties the earliest rune wins because the comparison is strict.
				foreach (RDUnit tUnit in tTeam)
				{
					if (tUnit.runeList != null && tUnit.runeList.Count > 0)
					{
						RDRune tRune = tUnit.runeList[0];
						foreach (RDRune tOne in tUnit.runeList)
						{
							if (tOne.strenLv < tRune.strenLv) tRune = tOne;
						}
						return new object[] { 3, tUnit, tRune };
					}
				}
			}
			// Reached when no team unit has runes; with _kind 3 the method goes on to return null.
			if (_kind == 0 || _kind == 2)
			{
				// With an empty team tMinStar stays int.MaxValue, so no candidate can beat it.
				int tMinStar = int.MaxValue;
				foreach (RDUnit tUnit in tTeam)
				{
					tMinStar = Mathf.Min(tMinStar, tUnit.star);
				}
				RDUnit tBest = null;
				if (Dt.inst.dPetTest != null)
				{
					foreach (RDUnit tUnit in Dt.inst.dPetTest.unitList)
					{
						// A candidate must not be Material, must not be in the team and must have
						// more stars than the weakest team member. The highest star wins, and the
						// earliest one wins on ties.
						if (tUnit.kindFunc != Cf.AtkOrDef.Material && RecentIdx(tTeam, tUnit) == int.MaxValue && tUnit.star > tMinStar && (tBest == null || tUnit.star > tBest.star))
						{
							tBest = tUnit;
						}
					}
				}
				if (tBest != null)
				{
					return new object[] { 2, tBest, null };
				}
			}
			// The style 1 fallback applies only for _kind 0 with a non-empty team; every other
			// miss returns null.
			if (_kind == 0 && tTeam.Count > 0)
			{
				return new object[] { 1, tTeam[0], null };
			}
			return null;
		}
		#endregion
	}
}
