/*
 * Lets the player fuse owned units into a new one by recipe. Init builds the two-panel frame and
 * sends "petfuse". AddFusePets lists the recipes from Dt.inst.dPetFuse and builds the right panel
 * for the selected one through UpdateFuseCont. UpdateFuseCont parses the recipe's materials and
 * fills each slot with a unit from Dt.inst.dPetTest that Candidates allows, and mPick records
 * which candidate each slot is showing. Fuse checks the slots and the gold, asks for confirmation,
 * takes a snapshot of the owned unit ids in mOldIds and sends r1. UpdateForR1 compares the owned
 * units against that snapshot to show what was gained.
 */
using System.Collections.Generic;
using UnityEngine;

namespace mivitia.VeldeTor
{
	// 式神融合: petfuse 取 Dt.dPetFuse (ts 每个配方 i 编号, ki 融合出的式神, need 材料"kindId,等级;…", g 铜币费用), r1 用所选材料融合
	public class UWinPetFuse : UWin
	{
		public UMain mRt;
		public RgContainer mWinCont;
		private RgContainer mListCont;
		private RgContainer mFuseCont;
		/// <summary>
		/// mSel is an index into the recipe list, not the recipe's server index i.
		/// </summary>
		private int mSel;
		private List<int> mPick = new List<int>();		//各材料位选中第几个候选
		private List<int> mOldIds = new List<int>();	//融合前的式神, 用来找出新得到的

		public override void Init(UMain _uMain)
		{
			mRt = _uMain;
			UtilUI.CreateColorCoverLayer(this, 1f);
			mWinCont = RgCreator.CreateContainer(this, "mWinCont");
			mWinCont.SetPanel(false).depth = 3;
			RgTexture tBg = RgCreator.CreateTexture(mWinCont, Cf.Path_Textures + "panel_0", "panel_0", 0, -5, 0);
			tBg.SetStyle(UIBasicSprite.Type.Sliced, new Vector4(53, 35, 53, 125));
			tBg.SetWH(952, 627);
			tBg.GetCollider();
			RgCreator.CreateSprite(mWinCont, Cf.Path_Atlas_Base + "Base", "panel_name_bg", 0, 293, 2);
			RgCreator.CreateSprite(mWinCont, Cf.Path_Atlas_Text + "Text", "shishenronghe", 0, 295, 5);
			RgSprite tClose = RgCreator.CreateSprite(mWinCont, Cf.Path_Atlas_Base + "Base", "close_btn", 419, 287, 2);
			tClose.GetEventLis(true, true).onClick += CloseWin;
			// Draws two panel backgrounds: the left one (x -233, width 440) holds the recipe list,
			// and the right one (x 223, width 464) holds the selected recipe.
			for (int i = 0; i < 2; i++)
			{
				RgSprite tPanel = RgCreator.CreateSprite(mWinCont, Cf.Path_Atlas_Base + "Base", "panel_bg_2", i == 0 ? -233 : 223, -10, 2);
				tPanel.SetStyle(UIBasicSprite.Type.Sliced);
				tPanel.SetWH(i == 0 ? 440 : 464, 530);
			}
			UtilUI.SetWinNewEffect2(mWinCont, null);
			RgNetwork.SendHttp(mRt, "petfuse", string.Empty, 0);
		}

		//可融合出的式神列表
		public void AddFusePets()
		{
			mListCont = UtilG.Destory(mListCont);
			mListCont = RgCreator.CreateContainer(mWinCont, "mListCont", 0, 0, 3);
			List<DNetFuse.Ts> tList = Dt.inst.dPetFuse != null ? Dt.inst.dPetFuse.ts : null;
			// With no recipes the detail panel is destroyed too, and only the text message is
			// shown.
			if (tList == null || tList.Count == 0)
			{
				mFuseCont = UtilG.Destory(mFuseCont);
				RgCreator.CreateText(mListCont, Lang.inst().Get(2, 415), -233, 0, 2, 22, UIWidget.Pivot.Center, 0, 0xFAECBBFF);
				return;
			}
			// The clamp keeps an old selection inside a shorter list: mSel 4 with 3 recipes
			// becomes 2.
			mSel = Mathf.Clamp(mSel, 0, tList.Count - 1);
			RgContainer tMask = UtilUI.CreateMask(mListCont, new Vector3(-233, -10, 0), new Vector4(0, 0, 420, 510), 4, 0, false);
			for (int i = 0; i < tList.Count; i++)
			{
				RDUnit tUnit = RDUnit.GetBaseByKindId(tList[i].ki);
				RgContainer tRow = RgCreator.CreateContainer(tMask, "tRow", 0, 200 - i * 100, 1);
				RgSprite tRowBg = RgCreator.CreateSprite(tRow, Cf.Path_Atlas_Base + "Base", i == mSel ? "panel_bg_9" : "panel_bg_4", 0, 0, 0);
				tRowBg.SetStyle(UIBasicSprite.Type.Sliced);
				tRowBg.SetWH(400, 92);
				tRowBg.go.name = "fuse_" + tList[i].i;
				// Drag scrolling is attached only when there are more than five rows.
				if (tList.Count > 5)
				{
					tRowBg.SetDragScroll(tMask.parent.tf, UIScrollView.Movement.Vertical, 100, UIScrollView.DragEffect.MomentumAndSpring);
				}
				int tIdx = i;
				// Picking another recipe clears mPick, because slot choices belong to the old
				// recipe. It then rebuilds both panels so the row highlight moves.
				tRowBg.GetEventLis(false, false).onClick += delegate(GameObject _go)
				{
					mSel = tIdx;
					mPick.Clear();
					AddFusePets();
				};
				UtilIcon.GetUnitIconImage(tUnit, tRow, -150, 0, 2, 0.9f, 0, null, null, false);
				RgCreator.CreateText(tRow, tUnit.name, -90, 15, 2, 22, UIWidget.Pivot.Left, 0, 0xFAECBBFF);
				UWinTool.GetUnitStar(tUnit, tRow, -80, -20, 3, 0, 20);
			}
			UpdateFuseCont(tList[mSel]);
		}

		//所选配方: 材料位(点击换一个候选)、费用、融合按钮
		private void UpdateFuseCont(DNetFuse.Ts _fuse)
		{
			mFuseCont = UtilG.Destory(mFuseCont);
			mFuseCont = RgCreator.CreateContainer(mWinCont, "mFuseCont", 223, 0, 3);
			RDUnit tTarget = RDUnit.GetBaseByKindId(_fuse.ki);
			UtilIcon.GetUnitIconImage(tTarget, mFuseCont, 0, 180, 2, 1.2f, 0, null, null, false);
			RgCreator.CreateText(mFuseCont, tTarget.name, 0, 110, 2, 24, UIWidget.Pivot.Center, 0, 0xFAECBBFF);
			RgCreator.CreateText(mFuseCont, Lang.inst().Get(2, 412), 0, 70, 2, 20, UIWidget.Pivot.Center);

			List<RDUnit> tChosen = new List<RDUnit>();
			bool tMany = false;
			// need is read as "kindId,level" pairs split by ';'. Segments with fewer than two
			// fields are skipped and take no slot, so "101,5;;102,3" gives slots 0 and 1.
			string[] tNeeds = (_fuse.need ?? string.Empty).Split(';');
			for (int k = 0; k < tNeeds.Length; k++)
			{
				string[] tPair = tNeeds[k].Split(',');
				if (tPair.Length < 2)
				{
					continue;
				}
				int tSlot = tChosen.Count;
				// mPick grows one entry per slot when needed and keeps its values across rebuilds,
				// so a slot's chosen candidate survives when the panel is redrawn.
				if (mPick.Count <= tSlot)
				{
					mPick.Add(0);
				}
				int tLv = UtilG.ConvertToInt32(tPair[1]);
				// Units already placed in earlier slots are passed in, so two slots needing the
				// same kind never get the same unit.
				List<RDUnit> tCands = Candidates(UtilG.ConvertToInt32(tPair[0]), tLv, tChosen);
				tMany |= tCands.Count > 1;
				// The pick wraps around the candidates: with 3 candidates and mPick 4 the slot
				// shows index 1. With no candidate the slot stays null.
				RDUnit tPick = tCands.Count > 0 ? tCands[mPick[tSlot] % tCands.Count] : null;
				tChosen.Add(tPick);

				// Slots are laid out four per row, 100 apart: slot 5 lands at x -50, y -120.
				float tX = -150 + (tSlot % 4) * 100;
				float tY = -10 - (tSlot / 4) * 110;
				// An empty slot still shows the base unit of the needed kind. Its label shows only
				// the required level, in red.
				RgContainer tIcon = UtilIcon.GetUnitIconImage(tPick ?? RDUnit.GetBaseByKindId(UtilG.ConvertToInt32(tPair[0])), mFuseCont, tX, tY, 2, 0.8f, 0, null, null, false);
				RgCreator.CreateText(mFuseCont, "NGUI/Font/num", "Lv." + (tPick != null ? tPick.lv + "/" : string.Empty) + tLv, tX, tY - 45, 4, 18, UIWidget.Pivot.Center, 0, tPick != null ? 0xFAECBBFFu : 0xFF4040FFu);
				// Only slots with more than one candidate can be clicked. A click moves to the
				// next candidate and rebuilds just this panel. Later slots are chosen again after
				// it, because their candidates depend on the earlier picks.
				if (tCands.Count > 1)
				{
					tIcon.go.name = "slot_" + tSlot;
					tIcon.GetCollider();
					tIcon.GetEventLis(false, false).onClick += delegate(GameObject _go)
					{
						mPick[tSlot]++;
						UpdateFuseCont(_fuse);
					};
				}
			}
			if (tMany)
			{
				RgCreator.CreateText(mFuseCont, Lang.inst().Get(2, 416), 0, -150, 2, 18, UIWidget.Pivot.Center).SetMaxWidth(420);
			}

			RgCreator.CreateText(mFuseCont, Lang.inst().Get(2, 411), -200, -220, 2, 22, UIWidget.Pivot.Left, 0, 0xFAECBBFF);
			RgCreator.CreateSprite(mFuseCont, Cf.Path_Atlas_Base + "Base", "gold_icon", -90, -220, 2).SetScale(0.5f);
			RgCreator.CreateText(mFuseCont, "NGUI/Font/num", _fuse.g.ToString(), -70, -220, 2, 22, UIWidget.Pivot.Left);
			RgSprite tBtn = RgCreator.CreateSprite(mFuseCont, Cf.Path_Atlas_Base + "Base", "bg_3", 130, -220, 2);
			tBtn.go.name = "btnFuse";
			RgCreator.CreateSprite(mFuseCont, Cf.Path_Atlas_Text + "Text", "ronghe", 130, -220, 3);
			tBtn.GetEventLis(false).onClick += delegate(GameObject _go)
			{
				// tChosen belongs to this build of the panel, so the button always fuses the picks
				// currently shown.
				Fuse(_fuse, tChosen);
			};
		}

		//同种、等级够, 且不是领袖、锁定或防守中的式神, 低等级在前
		private List<RDUnit> Candidates(int _kind, int _lv, List<RDUnit> _used)
		{
			List<RDUnit> tList = new List<RDUnit>();
			if (Dt.inst.dPetTest != null)
			{
				foreach (RDUnit tUnit in Dt.inst.dPetTest.unitList)
				{
					if (tUnit.kindId == _kind && tUnit.lv >= _lv && !tUnit.leader && !tUnit.locked && !tUnit.defence && !_used.Contains(tUnit))
					{
						tList.Add(tUnit);
					}
				}
			}
			// The list is sorted by ascending level, so a slot's default pick (index 0) is the
			// lowest-level unit that qualifies.
			tList.Sort((_a, _b) => _a.lv.CompareTo(_b.lv));
			return tList;
		}

		private void Fuse(DNetFuse.Ts _fuse, List<RDUnit> _chosen)
		{
			// Fusion is refused when there are no slots or any slot is empty. After that the gold
			// in dCub.s must cover the cost g.
			if (_chosen.Count == 0 || _chosen.Contains(null))
			{
				UWinTool.ShowTextPrompt(mWinCont, Lang.inst().Get(2, 413), 10);
				return;
			}
			if (Dt.inst.dCub.s < _fuse.g)
			{
				UWinTool.ShowTextPrompt(mWinCont, Lang.inst().Get(1, 2) + Lang.inst().Get(2, 313), 10);
				return;
			}
			UWinTool.ShowSubmitAlert(mWinCont, Lang.inst().Get(2, 414), 10, delegate()
			{
				// The snapshot is taken only after confirmation, right before r1 is sent, so
				// UpdateForR1 compares against the units owned at that moment.
				mOldIds.Clear();
				foreach (RDUnit tUnit in Dt.inst.dPetTest.unitList)
				{
					mOldIds.Add(tUnit.id);
				}
				// Material unit ids are sent comma-separated, in slot order.
				string tIds = string.Join(",", _chosen.ConvertAll(_u => _u.id.ToString()).ToArray());
				RgNetwork.SendHttp(mRt, "action", "&key=r1&a=" + _fuse.i + "&b=" + tIds, 1);
			});
		}

		//r1 回应: 展示新得到的式神, 刷新材料
		public void UpdateForR1()
		{
			List<object> tNew = new List<object>();
			if (Dt.inst.dPetTest != null)
			{
				foreach (RDUnit tUnit in Dt.inst.dPetTest.unitList)
				{
					// Any unit id not in the snapshot counts as new. If mOldIds is still empty,
					// every owned unit counts.
					if (!mOldIds.Contains(tUnit.id))
					{
						tNew.Add(tUnit);
					}
				}
			}
			// The picks are reset, so every slot starts again from its lowest-level candidate.
			mPick.Clear();
			AddFusePets();
			if (tNew.Count > 0)
			{
				UWinTool.GetSpeacialAward(SpeacialAward.NewItem, tNew, mWinCont, null, 0, 0, 20);
			}
		}

		public override void CloseWin(GameObject _go)
		{
			// The close steps run only in the callback of the exit effect: base close, removing
			// the window, UpdateInitial(false), then RemoveUBg.
			UtilUI.SetWinNewEffect3(mWinCont, delegate()
			{
				base.CloseWin(_go);
				mRt.RemoveWinPetFuse();
				mRt.UpdateInitial(false);
				mRt.RemoveUBg();
			});
		}
	}
}
