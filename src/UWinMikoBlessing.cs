/*
 * Blessing upgrade window. It draws the wishes as a grid and a detail panel for the selected one,
 * and both are rebuilt whenever the selection changes or n1 is answered. The detail panel reads
 * the current and next bonus and the next cost from comma lists indexed by level. The upgrade
 * button checks, in order, max level, unlock level and tears held before it sends n1.
 */
using UnityEngine;

namespace mivitia.VeldeTor
{
	// 巫女祝福: 七种祝福 (Dt.dWitchwish.ts: id 1-7, lv, addvals 各级加成, costs 各级消耗的巫女之泪, openlv 开启等级; num 拥有的巫女之泪), n1 提升一级
	public class UWinMikoBlessing : UWin
	{
		public UMain mRt;
		public RgContainer mWinCont;
		private RgContainer mListCont;
		private RgContainer mSmallPanelCont;
		private int mSelIdx;

		public override void Init(UMain _uMain)
		{
			mRt = _uMain;
			mWinCont = UWinOnlineAward.CreateFrame(this, "wunvzhufu", CloseWin);
			UpdateMikoSmallPanelCont();
		}

		//祝福列表与所选祝福的详情, n1 回应后刷新
		public void UpdateMikoSmallPanelCont()
		{
			mListCont = UtilG.Destory(mListCont);
			mSmallPanelCont = UtilG.Destory(mSmallPanelCont);
			RDWitchwish tData = Dt.inst.dWitchwish;
			if (tData == null || tData.ts == null || tData.ts.Count == 0)
			{
				// With no data, the list and panel are simply left empty.
				return;
			}
			// Keeps the selection in range if the wish list has shrunk since the last draw.
			mSelIdx = Mathf.Clamp(mSelIdx, 0, tData.ts.Count - 1);
			mListCont = RgCreator.CreateContainer(mWinCont, "mListCont", -200, 0, 3);
			for (int i = 0; i < tData.ts.Count; i++)
			{
				RDWitchwish.Ts tWish = tData.ts[i];
				// Three columns 100 apart, with rows 130 apart going down.
				RgContainer tItem = RgCreator.CreateContainer(mListCont, "tItem", -100 + (i % 3) * 100, 150 - (i / 3) * 130, 1);
				RgSprite tIcon = RgCreator.CreateSprite(tItem, Cf.Path_Atlas_Base + "Base", "miko_" + tWish.id, 0, 0, 1);
				tIcon.go.name = "miko_" + tWish.id;
				RgCreator.CreateText(tItem, Name(tWish), 0, -50, 2, 18, UIWidget.Pivot.Center, 0, 0xFAECBBFF);
				// A wish whose open level is above the player's level is greyed and shows its
				// unlock text instead of its level.
				if (Dt.inst.dCub.l < tWish.openlv)
				{
					tIcon.SetColor(0x808080FF);
					RgCreator.CreateText(tItem, Lang.inst().Get(2, 759, tWish.openlv), 0, 0, 3, 16);
				}
				else
				{
					RgCreator.CreateText(tItem, "NGUI/Font/num", "Lv." + tWish.lv, 30, -30, 3, 18, UIWidget.Pivot.Right);
				}
				if (i == mSelIdx)
				{
					RgCreator.CreateSprite(tItem, Cf.Path_Atlas_Base + "Base", "frame_3", 0, 0, 2);
				}
				// Copies the index so each closure keeps its own value rather than the loop
				// variable.
				int tIdx = i;
				tIcon.GetEventLis(true, false).onClick += delegate(GameObject _go)
				{
					mSelIdx = tIdx;
					UpdateMikoSmallPanelCont();
				};
			}
			AddSmallPanel(tData, tData.ts[mSelIdx]);
		}

		private void AddSmallPanel(RDWitchwish _data, RDWitchwish.Ts _wish)
		{
			mSmallPanelCont = RgCreator.CreateContainer(mWinCont, "mSmallPanelCont", 210, -10, 3);
			RgSprite tBg = RgCreator.CreateSprite(mSmallPanelCont, Cf.Path_Atlas_Base + "Base", "panel_bg_1", 0, 0, 0);
			tBg.SetStyle(UIBasicSprite.Type.Sliced);
			tBg.SetWH(380, 440);
			RgCreator.CreateText(mSmallPanelCont, Name(_wish) + "  Lv." + _wish.lv, 0, 180, 2, 26, UIWidget.Pivot.Center, 0, 0xFAECBBFF);

			string[] tVals = (_wish.addvals ?? string.Empty).Split(',');
			string[] tCosts = (_wish.costs ?? string.Empty).Split(',');
			// Level lv reads entry lv-1 and level 0 shows "0". Example: addvals "5,10,15" at level
			// 2 shows 10 now and 15 next.
			string tCur = _wish.lv > 0 && _wish.lv <= tVals.Length ? tVals[_wish.lv - 1] : "0";
			RgCreator.CreateText(mSmallPanelCont, Lang.inst().Get(2, 740) + "：" + Effect(_wish, tCur), -170, 110, 2, 20, UIWidget.Pivot.Left).SetMaxWidth(340);
			// The maximum is reached when the level covers every entry, for example level 3 of 3.
			bool tMax = _wish.lv >= tVals.Length;
			if (!tMax)
			{
				RgCreator.CreateText(mSmallPanelCont, "[00ff00]" + Effect(_wish, tVals[_wish.lv]) + "[-]", -170, 50, 2, 20, UIWidget.Pivot.Left).SetMaxWidth(340);
			}
			// The next-level cost is costs[lv]; at the maximum, or past the end of the list, it is
			// 0.
			int tCost = !tMax && _wish.lv < tCosts.Length ? UtilG.ConvertToInt32(tCosts[_wish.lv]) : 0;
			RgCreator.CreateText(mSmallPanelCont, Lang.inst().Get(2, 741) + tCost, -170, -30, 2, 20, UIWidget.Pivot.Left);
			RgCreator.CreateText(mSmallPanelCont, Lang.inst().Get(2, 742) + _data.num, -170, -70, 2, 20, UIWidget.Pivot.Left);

			RgSprite tBtn = RgCreator.CreateSprite(mSmallPanelCont, Cf.Path_Atlas_Base + "Base", "bg_3", 0, -170, 2);
			tBtn.go.name = "btnBless";
			RgCreator.CreateSprite(mSmallPanelCont, Cf.Path_Atlas_Text + "Text", "tisheng", 0, -170, 3);
			tBtn.GetEventLis(false).onClick += delegate(GameObject _go)
			{
				// Checks run in order: maximum level, then unlock level, then tears held against
				// the cost. A request is sent only if all of them pass.
				if (tMax)
				{
					UWinTool.ShowTextPrompt(mWinCont, Lang.inst().Get(2, 449), 10);
				}
				else if (Dt.inst.dCub.l < _wish.openlv)
				{
					UWinTool.ShowTextPrompt(mWinCont, Lang.inst().Get(2, 759, _wish.openlv), 10);
				}
				else if (_data.num < tCost)
				{
					UWinTool.ShowTextPrompt(mWinCont, Lang.inst().Get(2, 757), 10);
				}
				else
				{
					RgNetwork.SendHttp(mRt, "action", "&key=n1&a=" + _wish.id, 0);
				}
			};
		}

		private static string Name(RDWitchwish.Ts _wish)
		{
			// With ids 1–7, names use text entries 743–749 and effects use 750–756.
			return Lang.inst().Get(2, 742 + _wish.id);
		}

		private static string Effect(RDWitchwish.Ts _wish, string _val)
		{
			return Lang.inst().Get(2, 749 + _wish.id, "+" + _val);
		}

		public override void CloseWin(GameObject _go)
		{
			base.CloseWin(_go);
			mRt.RemoveWinMikoBlessing();
			mRt.UpdateInitial(false);
		}
	}
}
