/*
 * Shows the bag as a scrollable grid of item icons with counts, and tapping an item opens a
 * description overlay. Init builds the frame, then the grid from RDBag.bagList. Each icon carries
 * its item as the click parameter, so ItemClick can describe it. mDescCont holds at most one open
 * description; it is rebuilt on each click and removed when its cover is tapped.
 */
using UnityEngine;

namespace mivitia.VeldeTor
{
	//仓库: 背包里的道具与数量, 点道具看说明
	public class UWinStorehouse : UWin
	{
		public UMain mRt;
		public RgContainer mWinStorehouse;
		private RgContainer mItemCont;
		private RgContainer mDescCont;

		public override void Init(UMain _uMain)
		{
			mRt = _uMain;
			AddStatic();
			UpdateItems();
			UtilUI.SetWinNewEffect2(mWinStorehouse);
		}

		private void AddStatic()
		{
			mWinStorehouse = RgCreator.CreateContainer(this, "mWinStorehouse", 0, 0, 0);
			mWinStorehouse.SetPanel(false).depth = 3;
			UtilUI.CreateCoverLayer(this, 0xFFFFFF01);

			RgTexture tBg = RgCreator.CreateTexture(mWinStorehouse, "internalNGUI/Textures/panel_0", "panel_0", 0, -5, 0);
			tBg.SetStyle(UIBasicSprite.Type.Sliced, new Vector4(53, 35, 53, 125));
			tBg.SetWH(950, 627);
			tBg.GetCollider();
			RgCreator.CreateSprite(mWinStorehouse, Cf.ATLAS_BASE, Cf.PANEL_NAME_BG, 0, 293, 1);
			RgCreator.CreateSprite(mWinStorehouse, Cf.ATLAS_TEXT, "cangku", 0, 296, 2);
			RgSprite tClose = RgCreator.CreateSprite(mWinStorehouse, Cf.ATLAS_BASE, Cf.CLOSE_BTN, 420, 290, 2);
			tClose.GetEventLis(true, true).onClick += CloseWin;

			RgSprite tFrame = RgCreator.CreateSprite(mWinStorehouse, Cf.ATLAS_BASE, Cf.PANEL_BG_2, 0, -30, 1);
			tFrame.SetStyle(UIBasicSprite.Type.Sliced);
			tFrame.SetWH(908, 520);
		}

		private void UpdateItems()
		{
			mItemCont = UtilG.Destory(mItemCont);
			mItemCont = UtilUI.CreateMask(mWinStorehouse, new Vector3(0, -30, 0), new Vector4(0, 0, 890, 500), 4, 4);
			int tIdx = 0;
			// Entries with num 0 or below are skipped, and tIdx counts only the items shown, so
			// the grid has no gaps.
			for (int i = 0; i < RDBag.bagList.Count; i++)
			{
				if (RDBag.bagList[i].num <= 0)
				{
					continue;
				}
				RDItem tItem = RDBag.GetBagItem(RDBag.bagList[i].id);
				// Eight per row, 110 apart across and 120 apart down; tIdx 9 falls in column 1,
				// row 1, at x -275, y 70.
				RgContainer tIcon = UtilIcon.GetItemIcon(mItemCont, tItem, -385 + (tIdx % 8) * 110, 190 - (tIdx / 8) * 120, 1);
				// The count text comes from the item returned by GetBagItem, not from the bag
				// entry's num.
				RgCreator.CreateText(tIcon, Cf.NUM_NUM, "x" + tItem.count, 34.6f, -28.4f, 5, 20, UIWidget.Pivot.Right, 0, 0xFAECBBFF);
				RgSprite tClick = RgCreator.CreateSprite(tIcon, Cf.ATLAS_BASE, Cf.BG_WHITE, 0, 0, 6);
				tClick.SetWH(93, 93);
				tClick.go.name = "btnItem" + (tIdx + 1);
				// A near-transparent 93x93 sprite at depth 6 sits above the icon and catches taps
				// and drags; it also scrolls the grid vertically.
				tClick.SetAlpha(0.01f);
				tClick.SetDragScroll(mItemCont.parent.tf, UIScrollView.Movement.Vertical);
				UIEventListener tLis = tClick.GetEventLis(false, false);
				tLis.parameter = tItem;
				tLis.onClick += ItemClick;
				tIdx++;
			}
		}

		private void ItemClick(GameObject _go)
		{
			RDItem tItem = (RDItem)RgView.GetListener(_go).parameter;
			// Any earlier description is removed first, so only one is open at a time.
			mDescCont = UtilG.Destory(mDescCont);
			mDescCont = RgCreator.CreateContainer(mWinStorehouse, "mDescCont", 0, 0, 10);
			// Tapping the cover layer behind the description closes it.
			UtilUI.CreateCoverLayer(mDescCont, 1u).GetEventLis(false, false).onClick += delegate (GameObject _cover)
			{
				mDescCont = UtilG.Destory(mDescCont);
			};
			UWinTool.ItemDesc(mDescCont, tItem, 0, 0);
		}

		public override void CloseWin(GameObject _go)
		{
			base.CloseWin(_go);
			mRt.RemoveWinStorehouse();
			mRt.RemoveUBg();
			mRt.UpdateInitial(false);
		}
	}
}
