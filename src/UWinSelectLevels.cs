/*
 * Shows the levels of one map block for a chosen difficulty, taking the block and the last played
 * level from UtilValueClass and writing them back when a level is entered. Init builds the static
 * frame first, then the tabs and the level list. UpdateTab and UpdateLevels destroy and rebuild
 * those two whenever mDegree changes. A difficulty opens when the block's star count reaches its
 * value minus one, and a level opens when the block's progress reaches the previous level's id.
 * Fight and sweep buttons pass the level through the listener to handlers that check dCub.p and
 * fightNum, set Cf.IS_CLEANOUT and hand over to the team window.
 */
using System.Collections.Generic;
using UnityEngine;

namespace mivitia.VeldeTor
{
	//选关: 世界地图某区块(UtilValueClass.tBlock)的各难度关卡, 挑战或扫荡进入阵容
	public class UWinSelectLevels : UWin
	{
		public UMain mRt;
		public RgContainer mWinSelectLevels;
		private RgContainer mTabCont;
		private RgContainer mLevelCont;
		private RgContainer mAwardCont;
		private RDMap.Block mBlock;
		private RDMap.LevelsDegress mDegree = RDMap.LevelsDegress.Normal;

		public override void Init(UMain _uMain)
		{
			mRt = _uMain;
			mBlock = UtilValueClass.tBlock;
			// The null checks come before LevelIds, which dereferences mBlock. The saved
			// difficulty is kept only if the last level belongs to that difficulty's list in this
			// block; otherwise Normal stays.
			if (UtilValueClass.tLevel != null && mBlock != null && LevelIds(UtilValueClass.tLevel.dregree).Contains(UtilValueClass.tLevel.id))
			{
				mDegree = UtilValueClass.tLevel.dregree;
			}
			// AddStatic must run before UpdateTab and UpdateLevels because both parent their
			// containers to mWinSelectLevels.
			AddStatic();
			UpdateTab();
			UpdateLevels();
			UtilUI.SetWinNewEffect2(mWinSelectLevels);
			InitGuide();
		}

		private void AddStatic()
		{
			mWinSelectLevels = RgCreator.CreateContainer(this, "mWinSelectLevels", 0, 0, 0);
			mWinSelectLevels.SetPanel(false).depth = 3;
			UtilUI.CreateCoverLayer(this, 0xFFFFFF01);

			RgTexture tBg = RgCreator.CreateTexture(mWinSelectLevels, "internalNGUI/Textures/panel_0", "panel_0", 0, -5, 0);
			tBg.SetStyle(UIBasicSprite.Type.Sliced, new Vector4(53, 35, 53, 125));
			tBg.SetWH(950, 627);
			tBg.GetCollider();

			RgCreator.CreateSprite(mWinSelectLevels, Cf.ATLAS_BASE, Cf.PANEL_NAME_BG, 0, 293, 1);
			RgLabel tName = RgCreator.CreateText(mWinSelectLevels, mBlock != null ? mBlock.name : string.Empty, 0, 296, 2, 26, UIWidget.Pivot.Center, 0, 0xFAECBBFF);
			tName.SetOutline(0x41322DFF, 1, 1);

			RgSprite tClose = RgCreator.CreateSprite(mWinSelectLevels, Cf.ATLAS_BASE, Cf.CLOSE_BTN, 420, 290, 2);
			tClose.GetEventLis(true, true).onClick += CloseWin;

			RgSprite tFrame = RgCreator.CreateSprite(mWinSelectLevels, Cf.ATLAS_BASE, Cf.PANEL_BG_2, 0, -33, 1);
			tFrame.SetStyle(UIBasicSprite.Type.Sliced);
			tFrame.SetWH(908, 500);

			if (mBlock != null)
			{
				RgLabel tDesc = RgCreator.CreateText(mWinSelectLevels, mBlock.desc, -439, 250, 2, 20, UIWidget.Pivot.Left, 0, 0xFAECBBFF);
				tDesc.SetMaxWidth(560);
			}
			RgCreator.CreateText(mWinSelectLevels, Lang.inst().Get(2, 471), -300, -150, 2, 22, UIWidget.Pivot.Center, 0, 0xF9E6A2FF);
		}

		private List<int> LevelIds(RDMap.LevelsDegress _degree)
		{
			switch (_degree)
			{
				case RDMap.LevelsDegress.Hard:
					return mBlock.levelsHardDic;
				case RDMap.LevelsDegress.Hell:
					return mBlock.levelsHellDic;
				// Any other difficulty value falls back to the normal list.
				default:
					return mBlock.levelsNorDic;
			}
		}

		//难度: 打通上一难度后开启
		private bool IsDegreeOpen(RDMap.LevelsDegress _degree)
		{
			// Normal (1) needs 0 stars, Hard (2) needs 1 and Hell (3) needs 2.
			return UWorldMap.GetMapBlockStar(mBlock) >= (int)_degree - 1;
		}

		private void UpdateTab()
		{
			mTabCont = UtilG.Destory(mTabCont);
			mTabCont = RgCreator.CreateContainer(mWinSelectLevels, "mTabCont", 0, 0, 3);
			if (mBlock == null)
			{
				return;
			}
			// Loop values 1 to 3 are cast straight to the difficulty. A difficulty with no levels
			// gets no tab but keeps its row slot, so tabs always sit at y 170, 90 and 10 by their
			// value.
			for (int i = 1; i <= 3; i++)
			{
				RDMap.LevelsDegress tDegree = (RDMap.LevelsDegress)i;
				if (LevelIds(tDegree).Count == 0)
				{
					continue;
				}
				float tY = 170 - (i - 1) * 80;
				RgSprite tTab = RgCreator.CreateSprite(mTabCont, Cf.ATLAS_BASE, tDegree == mDegree ? Cf.PANEL_BTN_3 : Cf.PANEL_BTN_2, -330, tY, 1);
				tTab.go.name = "btnDegree" + i;
				RgLabel tText = RgCreator.CreateText(mTabCont, Lang.inst().Get(2, 475 + i), -330, tY, 2, 24, UIWidget.Pivot.Center, 0, 0xFAECBBFF);
				tText.SetOutline(0x41322DFF, 1, 1);
				// Locked tabs still get a listener, so ClickTab can show the locked prompt.
				if (!IsDegreeOpen(tDegree))
				{
					RgCreator.CreateSprite(mTabCont, Cf.ATLAS_BASE, Cf.LOCK_3, -260, tY, 3);
				}
				UIEventListener tLis = tTab.GetEventLis(false, true);
				tLis.parameter = tDegree;
				tLis.onClick += ClickTab;
			}
		}

		private void ClickTab(GameObject _go)
		{
			RDMap.LevelsDegress tDegree = (RDMap.LevelsDegress)RgView.GetListener(_go).parameter;
			if (!IsDegreeOpen(tDegree))
			{
				UWinTool.ShowTextPrompt(this, Lang.inst().Get(2, 484), 30);
				return;
			}
			// Re-clicking the current tab skips the rebuild.
			if (tDegree == mDegree)
			{
				return;
			}
			mDegree = tDegree;
			UpdateTab();
			UpdateLevels();
		}

		//当前难度的关卡列表
		private void UpdateLevels()
		{
			// Both containers are destroyed before the null check, so a missing block leaves
			// neither the list nor the awards.
			mLevelCont = UtilG.Destory(mLevelCont);
			mAwardCont = UtilG.Destory(mAwardCont);
			if (mBlock == null)
			{
				return;
			}
			mAwardCont = RgCreator.CreateContainer(mWinSelectLevels, "mAwardCont", -300, -260, 3);
			FinishAward(mAwardCont, (int)mDegree);

			mLevelCont = UtilUI.CreateMask(mWinSelectLevels, new Vector3(162, -33, 0), new Vector4(0, 0, 564, 480), 4, 4);
			List<int> tIds = LevelIds(mDegree);
			bool tDegreeOpen = IsDegreeOpen(mDegree);
			for (int i = 0; i < tIds.Count; i++)
			{
				RDMap.Levels tLevel = RDMap.GetLevelById(tIds[i]);
				if (tLevel == null)
				{
					continue;
				}
				// A level opens when its difficulty is open and it is either first or progress has
				// reached the previous id. It counts as cleared when progress reaches its own id.
				// With ids 101, 102, 103 and progress 102, all three are open and only 103 is not
				// cleared. A null level is skipped, but its index still counts for the next one.
				bool tOpen = tDegreeOpen && (i == 0 || mBlock.progress >= tIds[i - 1]);
				AddLevel(tLevel, i + 1, tOpen, mBlock.progress >= tLevel.id);
			}
		}

		//_idx 为列表中的序号(从1起), 也用作按钮名
		private void AddLevel(RDMap.Levels _level, int _idx, bool _open, bool _clear)
		{
			// Rows step down 90 from 231: row 1 sits at 141 and row 2 at 51.
			RgContainer tRow = RgCreator.CreateContainer(mLevelCont, "tLevel", 0, 231 - _idx * 90, 0);
			RgSprite tRowBg = RgCreator.CreateSprite(tRow, Cf.ATLAS_BASE, "panel_bg_9", 0, 0, 1);
			tRowBg.SetStyle(UIBasicSprite.Type.Sliced);
			tRowBg.SetWH(550, 84);
			tRowBg.SetDragScroll(mLevelCont.parent.tf, UIScrollView.Movement.Vertical);

			RgLabel tName = RgCreator.CreateText(tRow, _level.name, -260, 18, 2, 22, UIWidget.Pivot.Left, 0, 0xFAECBBFF);
			tName.SetOutline(0x41322DFF, 1, 1);
			string tInfo = Lang.inst().Get(1, 11) + " " + _level.power;
			// A negative fightNum hides the attempt count.
			if (_level.fightNum >= 0)
			{
				tInfo += "    " + Lang.inst().Get(2, 55) + _level.fightNum;
			}
			RgCreator.CreateText(tRow, tInfo, -260, -18, 2, 18, UIWidget.Pivot.Left, 0, 0xF9E6A2FF);

			// Locked rows get only a lock sprite and no buttons.
			if (!_open)
			{
				RgCreator.CreateSprite(tRow, Cf.ATLAS_BASE, Cf.LOCK_3, 220, 0, 2);
				return;
			}
			if (_clear)
			{
				RgSprite tSweep = RgCreator.CreateSprite(tRow, Cf.ATLAS_BASE, Cf.BG_5, 90, 0, 2);
				tSweep.go.name = "btnSweep" + _idx;
				RgCreator.CreateSprite(tRow, Cf.ATLAS_TEXT, "saodang", 90, 0, 3);
				UIEventListener tSweepLis = tSweep.GetEventLis(false, true);
				tSweepLis.parameter = _level;
				tSweepLis.onClick += SweepClick;
			}
			RgSprite tFight = RgCreator.CreateSprite(tRow, Cf.ATLAS_BASE, Cf.BG_3, 224, 0, 2);
			tFight.go.name = "btnFight" + _idx;
			RgCreator.CreateSprite(tRow, Cf.ATLAS_TEXT, "tiaozhan", 224, 0, 3);
			UIEventListener tLis = tFight.GetEventLis(false, true);
			tLis.parameter = _level;
			tLis.onClick += FightClick;
		}

		public void FightClick(GameObject _go)
		{
			RDMap.Levels tLevel = (RDMap.Levels)RgView.GetListener(_go).parameter;
			if (!CheckLevel(tLevel))
			{
				return;
			}
			Cf.IS_CLEANOUT = false;
			OpenTeam(tLevel);
		}

		//扫荡: 只有打通该难度全部关卡(或BOSS关)才可以
		private void SweepClick(GameObject _go)
		{
			RDMap.Levels tLevel = (RDMap.Levels)RgView.GetListener(_go).parameter;
			// Having fewer stars than the current difficulty's value blocks sweeping, except for
			// level ids ending in 7.
			if (UWorldMap.GetMapBlockStar(mBlock) < (int)mDegree && tLevel.id % 10 != 7)
			{
				UWinTool.ShowTextPrompt(this, Lang.inst().Get(2, 57), 30);
				return;
			}
			if (!CheckLevel(tLevel))
			{
				return;
			}
			Cf.IS_CLEANOUT = true;
			// doubleNum is reset on the shared level object, which OpenTeam then stores in
			// UtilValueClass.
			tLevel.doubleNum = 1;
			OpenTeam(tLevel);
		}

		//体力与挑战次数
		private bool CheckLevel(RDMap.Levels _level)
		{
			// Compares the part of dCub.p before the first '/' with the level's power. On a
			// shortfall it offers to leave for the shop; confirming removes this window and the
			// map before opening the shop at index 2.
			if (UtilG.Int(Dt.inst.dCub.p.Split('/')[0]) < _level.power)
			{
				UWinTool.ShowSubmitAlert(this, Lang.inst().Get(2, 483), 10, delegate ()
				{
					mRt.RemoveWinSelectLevels();
					mRt.RemoveWorldMap();
					mRt.UpdateShop();
					mRt.uWinShop.ChangeIndex(2);
				});
				return false;
			}
			// Only a count of exactly zero blocks the level; negative counts pass.
			if (_level.fightNum == 0)
			{
				UWinTool.ShowTextPrompt(this, Lang.inst().Get(2, 53), 30);
				return false;
			}
			return true;
		}

		private void OpenTeam(RDMap.Levels _level)
		{
			// Storing the block and level lets a later Init reopen on the same difficulty.
			UtilValueClass.tBlock = mBlock;
			UtilValueClass.tLevel = _level;
			Dt.inst.mapOrCity = Cf.MapOrCityEnum.Map;
			Dt.inst.currentDifficulty = _level.dregree;
			mRt.RemoveWinSelectLevels();
			if (mRt.uWorldMap != null)
			{
				mRt.uWorldMap.HidePanel(false);
			}
			mRt.UpdateWinTeam();
			mRt.uWinTeam.SetLevel(UtilValueClass.ValueEnum.Block);
		}

		//通关奖励图标: _style 为难度 1 普通 2 困难 3 地狱, 取掉落串 '#' 前的部分, 各项 "id{数量,类型" 或 "id,类型"
		public void FinishAward(RgContainer _cont, int _style)
		{
			// Falls back to UtilValueClass.tBlock when mBlock is null.
			RDMap.Block tBlock = mBlock != null ? mBlock : UtilValueClass.tBlock;
			if (tBlock == null)
			{
				return;
			}
			string tDrop = _style == (int)RDMap.LevelsDegress.Hard ? tBlock.dropHardStr : _style == (int)RDMap.LevelsDegress.Hell ? tBlock.dropHellStr : tBlock.dropNorStr;
			if (string.IsNullOrEmpty(tDrop))
			{
				return;
			}
			// Only the text before the first '#' is parsed. Entries are separated by ';' and need
			// a comma; others are skipped. "1001{5,3" gives id 1001, count 5 and type 3; without
			// '{' the count is 0.
			string[] tItems = tDrop.Split('#')[0].Split(';');
			for (int i = 0; i < tItems.Length; i++)
			{
				string[] tPart = tItems[i].Split(',');
				if (tPart.Length < 2)
				{
					continue;
				}
				string[] tIdNum = tPart[0].Split('{');
				// Icons are centred 90 apart: three entries sit at -90, 0 and 90.
				AwardIcon(_cont, UtilG.Int(tIdNum[0]), tIdNum.Length > 1 ? UtilG.Int(tIdNum[1]) : 0, UtilG.Int(tPart[1]), (i - (tItems.Length - 1) / 2f) * 90, 40);
			}
		}

		private void AwardIcon(RgContainer _cont, int _id, int _num, int _type, float _x, float _y)
		{
			// Type 11 draws a unit by kind id, ids 2001 to 2006 use the small resource sprite, and
			// everything else uses an item icon named from the id.
			if (_type == 11)
			{
				UtilIcon.GetUnitIconImage(RDUnit.GetBaseByKindId(_id), _cont, _x, _y, 1, 0.8f, 0, null, null, false);
			}
			else if (_id >= 2001 && _id <= 2006)
			{
				RgCreator.CreateSprite(_cont, Cf.ATLAS_BASE, "frame_3", _x, _y, 1);
				RgCreator.CreateSprite(_cont, Cf.ATLAS_BASE, UtilUI.GetPngByIdSmall(_id), _x, _y, 2).SetScale(0.8f);
			}
			else
			{
				RgCreator.CreateSprite(_cont, Cf.ATLAS_BASE, "frame_3", _x, _y, 1);
				RgCreator.CreateSprite(_cont, "internalNGUI/Atlas/IconItem/IconItem", "icon_award_" + _id, _x, _y, 2).SetScale(0.8f);
			}
			if (_num > 0)
			{
				RgCreator.CreateText(_cont, Cf.NUM_NUM, "x" + _num, _x + 30, _y - 28, 5, 18, UIWidget.Pivot.Right, 0, 0xFAECBBFF);
			}
		}

		public override void CloseWin(GameObject _go)
		{
			base.CloseWin(_go);
			mRt.RemoveWinSelectLevels();
			if (mRt.uWorldMap != null)
			{
				mRt.uWorldMap.SetEffect(true);
				mRt.uWorldMap.HidePanel(true);
			}
		}

		private void InitGuide()
		{
			if (!Cf.IS_GUIDE)
			{
				return;
			}
			// Steps two and four run the step guide, and four_one, eleven and seventeen_three run
			// the compulsory guide; any other step does nothing here.
			if (Cf.GUIDE_STEP == Cf.GuideStep.Step_two || Cf.GUIDE_STEP == Cf.GuideStep.Step_four)
			{
				GuideManager.DoGuide(this, mRt, Cf.GUIDE_STEP);
			}
			else if (Cf.GUIDE_STEP == Cf.GuideStep.Step_four_one || Cf.GUIDE_STEP == Cf.GuideStep.Step_eleven || Cf.GUIDE_STEP == Cf.GuideStep.Step_seventeen_three)
			{
				GuideManager.DoCompulsionGuide(this, mRt);
			}
		}
	}
}
