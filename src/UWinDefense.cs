/*
 * Lets the player pick up to five pets for arena defense. Init seeds mDefenseList from the pets
 * flagged defence, and every click edits that list and rebuilds both the top lineup and the pet
 * grid. Save sends the chosen ids as a comma list with key g6. DataFinish handles the reply, and
 * CloseWin leaves without saving. Both restore either the world map or the main screen.
 */
using System.Collections.Generic;
using UnityEngine;

namespace mivitia.VeldeTor
{
	//布置竞技场防御阵容: 从式神中选最多5个, g6 保存
	public class UWinDefense : UWin
	{
		private const int MAX_DEFENSE = 5;

		public UMain mRt;
		public RgContainer mWinDefense;
		private RgContainer mTeamCont;
		private RgContainer mPetCont;
		private List<RDUnit> mDefenseList = new List<RDUnit>();

		public override void Init(UMain _uMain)
		{
			mRt = _uMain;
			if (mRt.uWorldMap != null)
			{
				// World map effects are turned off here and turned back on only in CloseWin.
				mRt.uWorldMap.SetEffect(false);
			}
			if (Dt.inst.dPetTest != null && Dt.inst.dPetTest.unitList != null)
			{
				// The starting lineup is the pets already flagged as defenders, sorted.
				mDefenseList = Dt.inst.dPetTest.unitList.FindAll(delegate (RDUnit _u) { return _u.defence; });
				UWinTool.SortDefenceUnit(mDefenseList);
			}
			AddStatic();
			UpdateTeam();
			UpdatePets();
			UtilUI.SetWinNewEffect2(mWinDefense);
		}

		private void AddStatic()
		{
			mWinDefense = RgCreator.CreateContainer(this, "mWinDefense", 0, 0, 0);
			mWinDefense.SetPanel(false).depth = 3;
			UtilUI.CreateCoverLayer(this, 0xFFFFFF01);

			RgTexture tBg = RgCreator.CreateTexture(mWinDefense, "internalNGUI/Textures/panel_0", "panel_0", 0, -5, 0);
			tBg.SetStyle(UIBasicSprite.Type.Sliced, new Vector4(53, 35, 53, 125));
			tBg.SetWH(950, 627);
			tBg.GetCollider();
			RgCreator.CreateSprite(mWinDefense, Cf.ATLAS_BASE, Cf.PANEL_NAME_BG, 0, 293, 1);
			RgCreator.CreateSprite(mWinDefense, Cf.ATLAS_TEXT, "buzhifangyu_1", 0, 296, 2);
			RgSprite tClose = RgCreator.CreateSprite(mWinDefense, Cf.ATLAS_BASE, Cf.CLOSE_BTN, 420, 290, 2);
			tClose.GetEventLis(true, true).onClick += CloseWin;

			RgSprite tTeamBg = RgCreator.CreateSprite(mWinDefense, Cf.ATLAS_BASE, Cf.PANEL_BG_2, 0, 170, 1);
			tTeamBg.SetStyle(UIBasicSprite.Type.Sliced);
			tTeamBg.SetWH(908, 150);
			RgSprite tPetBg = RgCreator.CreateSprite(mWinDefense, Cf.ATLAS_BASE, Cf.PANEL_BG_2, 0, -110, 1);
			tPetBg.SetStyle(UIBasicSprite.Type.Sliced);
			tPetBg.SetWH(908, 380);

			//保存
			RgSprite tSave = RgCreator.CreateSprite(mWinDefense, Cf.ATLAS_BASE, Cf.BG_3, 360, 170, 2);
			tSave.go.name = "btnSave";
			RgCreator.CreateSprite(mWinDefense, Cf.ATLAS_TEXT, "queding", 360, 170, 3);
			tSave.GetEventLis(false, true).onClick += SaveClick;
		}

		//上方防御阵容, 点击下阵
		private void UpdateTeam()
		{
			mTeamCont = UtilG.Destory(mTeamCont);
			mTeamCont = RgCreator.CreateContainer(mWinDefense, "mTeamCont", 0, 0, 3);
			for (int i = 0; i < MAX_DEFENSE; i++)
			{
				// Slot x positions are -380, -250, -120, 10 and 140.
				float tX = -380 + i * 130;
				if (i >= mDefenseList.Count)
				{
					// Slots past the chosen count show an empty head frame.
					RgCreator.CreateSprite(mTeamCont, Cf.ATLAS_BASE, Cf.HEAD_BG, tX, 170, 1).SetWH(93, 93);
					continue;
				}
				RDUnit tUnit = mDefenseList[i];
				UtilIcon.GetUnitIcon(tUnit, mTeamCont, tX, 170, 1, 1, 0, delegate ()
				{
					// Clicking a lineup icon removes that pet and redraws both areas so the grid
					// highlight stays in sync.
					mDefenseList.Remove(tUnit);
					UpdateTeam();
					UpdatePets();
				});
			}
		}

		//下方全部式神, 点击上阵
		private void UpdatePets()
		{
			mPetCont = UtilG.Destory(mPetCont);
			// The old mask is destroyed and a new one is made on every refresh.
			mPetCont = UtilUI.CreateMask(mWinDefense, new Vector3(0, -110, 0), new Vector4(0, 0, 890, 360), 4, 4);
			if (Dt.inst.dPetTest == null || Dt.inst.dPetTest.unitList == null)
			{
				return;
			}
			List<RDUnit> tList = UWinTool.SortUnit(Dt.inst.dPetTest.unitList);
			RgSprite tDrag = RgCreator.CreateSprite(mPetCont, Cf.ATLAS_BASE, Cf.BG_WHITE, 0, 180, 0, UIWidget.Pivot.Top);
			// The drag area is 110 per row of 8, at least 360. Example: 20 pets give (20+7)/8 = 3
			// rows, 330, raised to 360; 30 pets give 4 rows, 440.
			tDrag.SetWH(880, Mathf.Max(360, (tList.Count + 7) / 8 * 110));
			tDrag.SetAlpha(0.01f);
			tDrag.SetDragScroll(mPetCont.parent.tf, UIScrollView.Movement.Vertical);
			for (int i = 0; i < tList.Count; i++)
			{
				RDUnit tUnit = tList[i];
				// Grid of 8 columns from x -385, 110 apart; row i/8 moves down by 110.
				RgContainer tIcon = UtilIcon.GetUnitIcon(tUnit, mPetCont, -385 + (i % 8) * 110, 125 - (i / 8) * 110, 1, 1, 0, delegate ()
				{
					AddDefense(tUnit);
				});
				// Pets already in the lineup get a highlight frame.
				if (mDefenseList.Contains(tUnit))
				{
					RgCreator.CreateSprite(tIcon, Cf.ATLAS_BASE, Cf.FRAME_4, 0, 0, 10).SetWH(103, 103);
				}
			}
		}

		private void AddDefense(RDUnit _unit)
		{
			// The click toggles: a chosen pet is removed, and a new pet is added only while fewer
			// than five are chosen. When the lineup is full the click changes nothing but still
			// redraws.
			if (mDefenseList.Contains(_unit))
			{
				mDefenseList.Remove(_unit);
			}
			else if (mDefenseList.Count < MAX_DEFENSE)
			{
				mDefenseList.Add(_unit);
			}
			UpdateTeam();
			UpdatePets();
		}

		private void SaveClick(GameObject _go)
		{
			// An empty lineup is never sent; a prompt is shown instead.
			if (mDefenseList.Count == 0)
			{
				UWinTool.ShowTextPrompt(this, Lang.inst().Get(2, 524), 30);
				return;
			}
			string tIds = string.Empty;
			for (int i = 0; i < mDefenseList.Count; i++)
			{
				// Example: ids 12, 7 and 30 give "12,7,30".
				tIds += (i > 0 ? "," : string.Empty) + mDefenseList[i].id;
			}
			RgNetwork.SendHttp(mRt, "action", "&key=g6&a=" + tIds, 0);
		}

		//防御阵容已保存: 关闭本窗口, 提示后由 RgDataGet 打开竞技场
		public void DataFinish()
		{
			mRt.RemoveWinDefense();
			mRt.RemoveUBg();
			// Without a world map, the main screen is restored.
			if (mRt.uWorldMap == null)
			{
				mRt.UpdateInitial(false);
			}
		}

		public override void CloseWin(GameObject _go)
		{
			base.CloseWin(_go);
			mRt.RemoveWinDefense();
			mRt.RemoveUBg();
			// Reverses the effect change made in Init and shows the world map panel again.
			if (mRt.uWorldMap != null)
			{
				mRt.uWorldMap.SetEffect(true);
				mRt.uWorldMap.HidePanel(true);
			}
			else
			{
				mRt.UpdateInitial(false);
			}
		}
	}
}
