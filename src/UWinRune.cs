/*
 * Shows the rune page of the unit window: the six slots of the selected unit and a filterable rune
 * bag. Init draws the slots, builds a sorted copy of the bag and shows the bag button, and it may
 * resume the guide. Slots and bag items open a single detail board (mBoard) whose buttons send
 * actions i1 mount, i2 unmount, i3 strengthen and i4 sell. Rune refreshes the slots and the bag,
 * and StrengthEffect shows a strengthen result according to victory. GuideNext moves the guide on
 * only when both the step and the index match.
 */
using System.Collections.Generic;
using UnityEngine;

namespace mivitia.VeldeTor
{
	//式神界面的御守页: 所选式神的6个御守位与御守背包; i1 镶嵌, i2 解除, i3 强化, i4 出售
	public class UWinRune : UWin
	{
		//御守位(RuneIdx 1~6)的位置, 围着 (144,103) 一圈; 1号位在引导所指的 (144,195)
		private static readonly Vector2[] SLOT_POS = {
			new Vector2(144, 195), new Vector2(229, 150), new Vector2(224, 60), new Vector2(149, 13), new Vector2(57, 52), new Vector2(56, 148)
		};

		//背包筛选: 0 全部, 1~6 只看该位置的御守
		public static int curRuneStyle = 0;

		public UMain mRt;
		public RgContainer mWinRune;
		//打开着的御守背包, 关着时为空
		public RgContainer mRuneItemList;
		//正在强化的御守
		public int selectRuneId;
		//最近一次强化是否成功
		public bool victory;

		private RgContainer mPetRuneCont;
		private RgContainer mBagBtnCont;
		/// <summary>
		/// There is only one board at a time: ShowBoard always removes the previous one first.
		/// </summary>
		private RgContainer mBoard;
		private RDUnit mUnit;
		/// <summary>
		/// A sorted copy of the bag, used for both the list and the best-rune lookup.
		/// </summary>
		private List<RDRune> mBagRunes = new List<RDRune>();

		public override void Init(UMain _uMain)
		{
			mRt = _uMain;
			mWinRune = RgCreator.CreateContainer(this, "mWinRune", 0, 0, 0);
			mWinRune.SetPanel(false).depth = 5;
			UpdatePetRune();
			// The bag data must be built before RuneItemBtn, which shows mBagRunes.Count.
			UpdateBagRuneData();
			RuneItemBtn();
			//式神界面默认开在御守页: 引导的手指先指御守页签 (序号1), 点过后才到本页的引导
			if (Cf.IS_GUIDE && Cf.GUIDE_STEP_IDX >= 2 && (Cf.GUIDE_STEP == Cf.GuideStep.Step_five || Cf.GUIDE_STEP == Cf.GuideStep.Step_nine || Cf.GUIDE_STEP == Cf.GuideStep.Step_five_one || Cf.GUIDE_STEP == Cf.GuideStep.Step_six_one))
			{
				GuideManager.DoCompulsionGuide(this, mRt);
			}
		}

		#region 式神的御守
		//式神界面当前选中的式神的御守位
		public void UpdatePetRune()
		{
			// mUnit is cleared first. If the unit window is missing or no unit matches
			// selectUnitID, every slot draws as empty and the set bonuses are skipped.
			mUnit = null;
			if (mRt.uWinPet != null && Dt.inst.dPetTest != null && Dt.inst.dPetTest.unitList != null)
			{
				mUnit = Dt.inst.dPetTest.unitList.Find(delegate (RDUnit _u) { return _u.id == mRt.uWinPet.selectUnitID; });
			}
			mPetRuneCont = UtilG.Destory(mPetRuneCont);
			mPetRuneCont = RgCreator.CreateContainer(mWinRune, "mPetRuneCont", 0, 0, 1);
			RgCreator.CreateTexture(mPetRuneCont, "internalNGUI/Textures/BaseBig/fuwen_bg", "fuwen_bg", 144, 103, 0);
			for (int i = 0; i < SLOT_POS.Length; i++)
			{
				// Array position i is the slot with RuneIdx i + 1.
				RDRune tRune = GetPetRune((RDRune.RuneIdx)(i + 1));
				if (tRune == null)
				{
					//空位: 背包里这个位置最好的御守, 没有时打开这个位置的背包
					RgSprite tSlot = RgCreator.CreateSprite(mPetRuneCont, "internalNGUI/Atlas/IconRune/IconRune", "rune_slot_" + (i + 1), SLOT_POS[i].x, SLOT_POS[i].y, 1);
					tSlot.go.name = "runeSlot" + (i + 1);
					UIEventListener tLis = tSlot.GetEventLis(false, true);
					// The listener parameter carries the slot number that EmptySlotClick reads
					// back.
					tLis.parameter = i + 1;
					tLis.onClick += EmptySlotClick;
					continue;
				}
				// A filled slot passes its rune as the click parameter to RuneUnmountBoard.
				UtilIcon.GetRuneItem1(mPetRuneCont, tRune, SLOT_POS[i].x, SLOT_POS[i].y, 1, false, RuneUnmountBoard, tRune);
			}

			//已凑齐的套装效果
			if (mUnit == null)
			{
				return;
			}
			Dictionary<RDRune.RuneSet, int> tSetNum = new Dictionary<RDRune.RuneSet, int>();
			for (int i = 0; i < mUnit.runeList.Count; i++)
			{
				RDRune.RuneSet tSet = mUnit.runeList[i].runeSet;
				tSetNum[tSet] = tSetNum.ContainsKey(tSet) ? tSetNum[tSet] + 1 : 1;
			}
			float tY = -35;
			foreach (KeyValuePair<RDRune.RuneSet, int> tPair in tSetNum)
			{
				// Complete sets are the count divided by the set size: 5 runes of a 2-piece set
				// give x2, and 3 runes of a 4-piece set give 0, which is not shown. Each shown
				// line sits 24 below the previous one, starting at -35.
				int tFull = tPair.Value / UtilText.RuneSetNum(tPair.Key);
				if (tFull > 0)
				{
					RgCreator.CreateText(mPetRuneCont, UtilText.RuneSetEnum(tPair.Key) + " x" + tFull + ": " + UtilText.RuneSetEffect(tPair.Key), 44, tY, 2, 18, UIWidget.Pivot.Left, 0, 0xF9E6A2FF);
					tY -= 24;
				}
			}
		}

		private void EmptySlotClick(GameObject _go)
		{
			int tIdx = (int)RgView.GetListener(_go).parameter;
			// mBagRunes is sorted by quality and then strengthen level, so Find returns the best
			// bag rune for this slot. If there is none, the bag opens filtered to the slot.
			RDRune tRune = mBagRunes.Find(delegate (RDRune _r) { return (int)_r.runeIdx == tIdx; });
			if (tRune == null)
			{
				UpdateRuneList(tIdx);
				return;
			}
			GuideNext(Cf.GuideStep.Step_five, 2);
			ShowBagBoard(tRune);
		}

		//引导中点了所指之处 (或所指的强化有了结果): 引导到下一处
		private void GuideNext(Cf.GuideStep _step, int _idx)
		{
			// Only when the guide flag, the step and the index all match does the index advance
			// and the guide re-run. In every other case nothing happens.
			if (Cf.IS_GUIDE && Cf.GUIDE_STEP == _step && Cf.GUIDE_STEP_IDX == _idx)
			{
				Cf.GUIDE_STEP_IDX = _idx + 1;
				GuideManager.DoCompulsionGuide(this, mRt);
			}
		}

		private RDRune GetPetRune(RDRune.RuneIdx _idx)
		{
			return mUnit == null ? null : mUnit.runeList.Find(delegate (RDRune _r) { return _r.runeIdx == _idx; });
		}

		//御守位的位置与其上的御守: {x, y, RDRune 或 null}
		public object[] GetRuneTypeIdxX(RDRune.RuneIdx _idx)
		{
			// Only the position is clamped: 0 gives slot 1's position and 9 gives slot 6's. The
			// rune lookup still uses the unclamped index.
			int tIdx = Mathf.Clamp((int)_idx, 1, SLOT_POS.Length) - 1;
			return new object[] { SLOT_POS[tIdx].x, SLOT_POS[tIdx].y, GetPetRune(_idx) };
		}

		//已镶嵌的御守: 强化或解除
		public void RuneUnmountBoard(GameObject _go)
		{
			// The listener parameter is cast to RDRune, so it must have been set as a rune, as
			// UpdatePetRune does.
			RDRune tRune = (RDRune)RgView.GetListener(_go).parameter;
			RgContainer tBoard = ShowBoard(tRune);
			GuideNext(Cf.GuideStep.Step_nine, 2);
			AddButton(tBoard, "btnStrength", "qianghua", -73, 150, delegate () { DoStrength(tRune); });
			AddButton(tBoard, "btnUnmount", "jiechu", 80, 150, delegate ()
			{
				// The removal price is checked against dCub.s before confirmation. i2 sends the
				// unit id and the rune id.
				if (Dt.inst.dCub.s < tRune.removePrice)
				{
					UWinTool.ShowTextPrompt(this, Lang.inst().Get(2, 116), 30);
					return;
				}
				UWinTool.SaleSurePanel(this, tRune.removePrice, Cf.ItemKindEnum.Gold, 8, 20, delegate ()
				{
					RgNetwork.SendHttp(mRt, "action", "&key=i2&a=" + mUnit.id + "&b=" + tRune.id, 0);
				});
			});
		}
		#endregion

		#region 御守背包
		//背包里的御守, 品质与强化等级高的在前
		public void UpdateBagRuneData()
		{
			// A new list is made, so sorting leaves Dt.inst.dRune.runeList in its order. Higher
			// quality comes first, and then higher strengthen level.
			mBagRunes = Dt.inst.dRune != null && Dt.inst.dRune.runeList != null ? new List<RDRune>(Dt.inst.dRune.runeList) : new List<RDRune>();
			mBagRunes.Sort(delegate (RDRune _a, RDRune _b)
			{
				int tRet = ((int)_b.quality).CompareTo((int)_a.quality);
				return tRet != 0 ? tRet : _b.strenLv.CompareTo(_a.strenLv);
			});
		}

		//背包关着时: 打开背包的按钮(带御守数)
		public void RuneItemBtn()
		{
			mBagBtnCont = UtilG.Destory(mBagBtnCont);
			mBagBtnCont = RgCreator.CreateContainer(mWinRune, "mBagBtnCont", 120, -130, 2);
			RgSprite tBtn = RgCreator.CreateSprite(mBagBtnCont, Cf.ATLAS_BASE, Cf.BG_3, 0, 0, 1);
			tBtn.go.name = "btnRuneBag";
			RgCreator.CreateSprite(mBagBtnCont, Cf.ATLAS_TEXT, Cf.TEXT_yushou, -20, 0, 2);
			RgCreator.CreateText(mBagBtnCont, Cf.NUM_NUM, mBagRunes.Count + string.Empty, 50, 0, 2, 20, UIWidget.Pivot.Center, 0, 0xFAECBBFF);
			// Reopens the bag with the last filter used.
			tBtn.GetEventLis(false, true).onClick += delegate (GameObject _go) { UpdateRuneList(curRuneStyle); };
		}

		//打开(刷新)背包列表, _style 见 curRuneStyle
		public void UpdateRuneList(int _style)
		{
			// curRuneStyle is static, so the filter is shared by all instances and stays set after
			// this window is closed.
			curRuneStyle = _style;
			mBagBtnCont = UtilG.Destory(mBagBtnCont);
			if (mRuneItemList != null)
			{
				// Climbs two parents from the old mask to destroy the previous list container
				// before a new one is built.
				UtilG.Destory(mRuneItemList.parent.parent);
			}
			RgContainer tListCont = RgCreator.CreateContainer(mWinRune, "tRuneList", 0, 0, 3);
			RgSprite tBg = RgCreator.CreateSprite(tListCont, Cf.ATLAS_BASE, Cf.PANEL_BG_7, 130, -150, 0);
			tBg.SetStyle(UIBasicSprite.Type.Sliced);
			tBg.SetWH(560, 260);
			tBg.GetCollider();
			RgSprite tClose = RgCreator.CreateSprite(tListCont, Cf.ATLAS_BASE, Cf.CLOSE_BTN, 390, -40, 5);
			tClose.GetEventLis(true, true).onClick += delegate (GameObject _go)
			{
				// Closing the bag clears mRuneItemList, which tells Rune to show the button
				// instead of rebuilding the list.
				UtilG.Destory(tListCont);
				mRuneItemList = null;
				RuneItemBtn();
			};
			//筛选: 全部, 1~6号位
			for (int i = 0; i <= SLOT_POS.Length; i++)
			{
				RgSprite tTab = RgCreator.CreateSprite(tListCont, Cf.ATLAS_BASE, i == curRuneStyle ? Cf.PANEL_BTN_3 : Cf.PANEL_BTN_2, -110 + i * 64, -45, 1);
				tTab.SetWH(60, 40);
				tTab.go.name = "btnStyle" + i;
				RgCreator.CreateText(tListCont, i == 0 ? Lang.inst().Get(2, 456) : i + string.Empty, -110 + i * 64, -45, 2, 20, UIWidget.Pivot.Center, 0, 0xFAECBBFF);
				UIEventListener tLis = tTab.GetEventLis(false, true);
				tLis.parameter = i;
				tLis.onClick += delegate (GameObject _go) { UpdateRuneList((int)RgView.GetListener(_go).parameter); };
			}

			mRuneItemList = UtilUI.CreateMask(tListCont, new Vector3(130, -170, 0), new Vector4(0, 0, 540, 190), 6, 6);
			List<RDRune> tList = mBagRunes.FindAll(delegate (RDRune _r) { return curRuneStyle == 0 || (int)_r.runeIdx == curRuneStyle; });
			RgSprite tDrag = RgCreator.CreateSprite(mRuneItemList, Cf.ATLAS_BASE, Cf.BG_WHITE, 0, 95, 0, UIWidget.Pivot.Top);
			// A nearly transparent backing of rows of six, 90 high each and at least 190, makes
			// the whole list draggable: 13 runes give (13 + 5) / 6 = 3 rows, 270.
			tDrag.SetWH(540, Mathf.Max(190, (tList.Count + 5) / 6 * 90));
			tDrag.SetAlpha(0.01f);
			tDrag.SetDragScroll(mRuneItemList.parent.tf, UIScrollView.Movement.Vertical);
			for (int i = 0; i < tList.Count; i++)
			{
				// Grid cells are 90 apart in both directions, from (-225, 50).
				UtilIcon.GetRuneItem2(mRuneItemList, tList[i], -225 + (i % 6) * 90, 50 - (i / 6) * 90, 1, RuneBagBoard, tList[i]);
			}
		}

		//背包里的御守: 镶嵌, 强化或出售
		private void RuneBagBoard(GameObject _go)
		{
			ShowBagBoard((RDRune)RgView.GetListener(_go).parameter);
		}

		private void ShowBagBoard(RDRune _rune)
		{
			RgContainer tBoard = ShowBoard(_rune);
			AddButton(tBoard, "btnMount", "xiangqian", -73, 150, delegate ()
			{
				// Mounting needs a selected unit. The confirmation board replaces the detail board
				// through ShowBoard, and text 452 is shown instead of 451 when that slot already
				// holds a rune.
				if (mUnit == null)
				{
					return;
				}
				//确认镶嵌
				RgContainer tSure = ShowBoard(_rune);
				RgCreator.CreateText(tSure, Lang.inst().Get(2, GetPetRune(_rune.runeIdx) != null ? 452 : 451), -40, -115, 3, 20, UIWidget.Pivot.Center, 0, 0xF9E6A2FF);
				AddButton(tSure, UWinTool.BTN_SURE, "queren", -40, -167, delegate ()
				{
					// i1 sends the unit id and the rune id. The guide index 4 check runs after the
					// send.
					RgNetwork.SendHttp(mRt, "action", "&key=i1&a=" + mUnit.id + "&b=" + _rune.id, 0);
					GuideNext(Cf.GuideStep.Step_five, 4);
				});
				GuideNext(Cf.GuideStep.Step_five, 3);
			});
			AddButton(tBoard, "btnStrength", "qianghua", 80, 150, delegate () { DoStrength(_rune); });
			AddButton(tBoard, "btnSell", Cf.TEXT_chushou, 110, -167, delegate ()
			{
				UWinTool.SaleSurePanel(this, _rune.salePrice, Cf.ItemKindEnum.Gold, 7, 20, delegate ()
				{
					// Selling sends only the rune id, with salePrice as the last argument of the
					// request.
					RgNetwork.SendHttp(mRt, "action", "&key=i4&b=" + _rune.id, _rune.salePrice);
				});
			});
		}
		#endregion

		#region 御守说明板与强化
		//御守说明: 名称, 强化等级, 主/副/追加属性
		private RgContainer ShowBoard(RDRune _rune)
		{
			RemoveBoard();
			// The board has its own panel at depth 15, and its full-screen cover closes the board
			// on click.
			mBoard = RgCreator.CreateContainer(mWinRune, "mBoard", 0, 0, 10, -500);
			mBoard.SetPanel(false).depth = 15;
			UtilUI.CreateCoverLayer(mBoard, 170u).GetEventLis(false, false).onClick += delegate (GameObject _go) { RemoveBoard(); };
			//按钮: 上排 (-73,150) 起, 下排确认 (-40,-167), 与引导所指之处一致
			RgSprite tBg = RgCreator.CreateSprite(mBoard, Cf.ATLAS_BASE, Cf.PANEL_BG_7, 0, -10, 1);
			tBg.SetStyle(UIBasicSprite.Type.Sliced);
			tBg.SetWH(640, 400);
			tBg.GetCollider();
			UtilIcon.GetRuneItem2(mBoard, _rune, -220, 145, 2);
			RgCreator.CreateText(mBoard, UtilText.RuneName(_rune, true) + " +" + _rune.strenLv, -265, 88, 3, 24, UIWidget.Pivot.Left);
			RgCreator.CreateText(mBoard, (int)_rune.runeIdx + Lang.inst().Get(2, 369), -265, 62, 3, 20, UIWidget.Pivot.Left, 0, 0xF9E6A2FF);
			float tY = 34;
			// Properties are listed main, then pref, then every ext. Null entries are skipped, and
			// only the main property is yellow.
			List<RDRuneProp> tProps = new List<RDRuneProp> { _rune.mainProp, _rune.prefProp };
			tProps.AddRange(_rune.extProp);
			for (int i = 0; i < tProps.Count; i++)
			{
				if (tProps[i] != null)
				{
					RgCreator.CreateText(mBoard, PropText(tProps[i]), -265, tY, 3, 20, UIWidget.Pivot.Left, 0, i == 0 ? 0xFFFF00FFu : 0xFAECBBFFu);
					tY -= 25;
				}
			}
			return mBoard;
		}

		//属性名在 Lang 公共组 10 起
		private static string PropText(RDRuneProp _prop)
		{
			// A propEnum of value n reads Lang group 1, key 10 + n.
			return Lang.inst().Get(1, 10 + (int)_prop.propEnum) + " +" + _prop.propValue;
		}

		private void AddButton(RgContainer _board, string _name, string _text, float _x, float _y, MDele.MCallback _click)
		{
			RgSprite tBtn = RgCreator.CreateSprite(_board, Cf.ATLAS_BASE, Cf.BG_3, _x, _y, 3);
			tBtn.go.name = _name;
			RgCreator.CreateSprite(_board, Cf.ATLAS_TEXT, _text, _x, _y, 4);
			tBtn.GetEventLis(false, true).onClick += delegate (GameObject _go) { _click(); };
		}

		public void RemoveBoard()
		{
			mBoard = UtilG.Destory(mBoard);
		}

		//强化板: 右边是强化等级与剩下的强化石, 再强化一次消耗1个强化石
		public void RuneStrength(RDRune _rune)
		{
			RgContainer tBoard = ShowBoard(_rune);
			RgCreator.CreateText(tBoard, "+" + _rune.strenLv, 200, 16, 3, 40, UIWidget.Pivot.Center, 0, 0xFFFF00FF);
			RgCreator.CreateText(tBoard, Lang.inst().Get(1, 4) + ": " + Dt.inst.dCub.strenstone, 200, -80, 3, 20, UIWidget.Pivot.Center, 0, 0xF9E6A2FF);
			AddButton(tBoard, "btnDoStrength", "qianghua", -40, -167, delegate () { DoStrength(_rune); });
		}

		//强化一次: 消耗1个强化石
		private void DoStrength(RDRune _rune)
		{
			// At least one strengthen stone is needed.
			if (Dt.inst.dCub.strenstone < 1)
			{
				UWinTool.ShowTextPrompt(this, Lang.inst().Get(2, 448), 30);
				return;
			}
			// selectRuneId records which rune was sent for strengthening.
			selectRuneId = _rune.id;
			RDRune tOn = GetPetRune(_rune.runeIdx);
			// The rune counts as mounted only when the current unit's rune in the same slot has
			// the same id. Only then is "&a=" with the unit id added.
			bool tMounted = tOn != null && tOn.id == _rune.id;
			RgNetwork.SendHttp(mRt, "action", "&key=i3&b=" + _rune.id + (tMounted ? "&a=" + mUnit.id : string.Empty), 0);
		}

		//强化成功: 刷新式神御守与背包
		public void Rune()
		{
			UpdatePetRune();
			// The bag data must be refreshed before the list or the button is rebuilt, because
			// both read mBagRunes.
			UpdateBagRuneData();
			if (mRuneItemList != null)
			{
				UpdateRuneList(curRuneStyle);
			}
			else
			{
				RuneItemBtn();
			}
		}

		//强化结果: 显示强化后的御守, 失败时标红
		public void StrengthEffect(RDRune _rune)
		{
			if (victory)
			{
				Sound.instance.Play("internalSound/Effect/yushouqianghua");
			}
			// The "[ff0000]" prefix is NGUI color markup, so a failed result shows in red.
			UWinTool.ShowTextPrompt(this, (victory ? string.Empty : "[ff0000]") + UtilText.RuneName(_rune, false) + " +" + _rune.strenLv, 30);
			RuneStrength(_rune);
			//强化引导: 看强化石 (序号4), 看强化等级 (序号6)
			GuideNext(Cf.GuideStep.Step_nine, 5);
			GuideNext(Cf.GuideStep.Step_nine, 3);
		}
		#endregion
	}
}
