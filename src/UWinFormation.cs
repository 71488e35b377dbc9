/*
 * Draws a 5×5 board and numbers the placement order. Orange numbers mark the front slots in
 * columns 1–2, and blue numbers mark the back slots in columns 4–5. CellX and CellY turn grid
 * coordinates into positions.
 */
using UnityEngine;

namespace mivitia.VeldeTor
{
	//阵型说明: 近战式神依次站前排, 远程式神依次站后排(站位同 UnitBox)
	public class UWinFormation : UWin
	{
		/// <summary>
		/// Each entry is (column, row), in placement order: the first slot is the middle row, then
		/// the rows alternate outward.
		/// </summary>
		private static readonly Vector2[] FRONT = { new Vector2(1, 3), new Vector2(2, 4), new Vector2(2, 2), new Vector2(1, 5), new Vector2(1, 1) };
		private static readonly Vector2[] BACK = { new Vector2(4, 3), new Vector2(5, 4), new Vector2(5, 2), new Vector2(4, 5), new Vector2(4, 1) };

		public UMain mRt;
		public RgContainer mWinFormation;

		public override void Init(UMain _uMain)
		{
			mRt = _uMain;
			AddStatic();
			UtilUI.SetWinScaleEffect(mWinFormation, null);
		}

		private void AddStatic()
		{
			mWinFormation = RgCreator.CreateContainer(this, "mWinFormation", 0, 0, 0);
			mWinFormation.SetPanel(false).depth = UIPanel.nextUnusedDepth;
			UtilUI.CreateCoverLayer(mWinFormation, 170u);

			RgSprite tBg = RgCreator.CreateSprite(mWinFormation, Cf.ATLAS_BASE, Cf.PANEL_BG_7, 0, 0, 1);
			tBg.SetStyle(UIBasicSprite.Type.Sliced);
			tBg.SetWH(560, 470);
			tBg.GetCollider();
			RgCreator.CreateSprite(mWinFormation, Cf.ATLAS_BASE, Cf.PANEL_NAME_BG, 0, 225, 2);
			RgCreator.CreateSprite(mWinFormation, Cf.ATLAS_TEXT, "zhenxing_2", 0, 227, 3);
			RgSprite tClose = RgCreator.CreateSprite(mWinFormation, Cf.ATLAS_BASE, Cf.CLOSE_BTN, 260, 215, 5);
			tClose.GetEventLis(true, true).onClick += CloseWin;

			//敌人在右, 1~5列从右往左
			for (int x = 1; x <= 5; x++)
			{
				for (int y = 1; y <= 5; y++)
				{
					RgCreator.CreateSprite(mWinFormation, Cf.ATLAS_BASE, Cf.BG_76, CellX(x), CellY(y), 2).SetWH(64, 64);
				}
			}
			AddSlots(FRONT, 0xF39800FF);
			AddSlots(BACK, 0x3CB4FFFF);
			// Each label is centred between its two columns, for example between columns 1 and 2
			// at (150 + 75) / 2 = 112.5.
			RgCreator.CreateText(mWinFormation, Lang.inst().Get(2, 347), (CellX(1) + CellX(2)) / 2, -190, 4, 22, UIWidget.Pivot.Center, 0, 0xF39800FF);
			RgCreator.CreateText(mWinFormation, Lang.inst().Get(2, 346), (CellX(4) + CellX(5)) / 2, -190, 4, 22, UIWidget.Pivot.Center, 0, 0x3CB4FFFF);
		}

		private static float CellX(int _x)
		{
			// Column 1 sits at x 150 and each later column is 75 further left, so column 5 is at
			// -150.
			return 150 - (_x - 1) * 75;
		}

		private static float CellY(int _y)
		{
			// Row 1 sits at y 150 and each later row is 70 lower, so row 5 is at -130.
			return 150 - (_y - 1) * 70;
		}

		//上阵顺序号
		private void AddSlots(Vector2[] _slots, uint _color)
		{
			for (int i = 0; i < _slots.Length; i++)
			{
				// Example: FRONT[0] = (1, 3) puts the number 1 at x 150, y 10.
				RgLabel tNum = RgCreator.CreateText(mWinFormation, Cf.NUM_NUM, (i + 1) + string.Empty, CellX((int)_slots[i].x), CellY((int)_slots[i].y), 4, 28, UIWidget.Pivot.Center, 0, _color);
				tNum.SetOutline(0x000000FF, 1, 1);
			}
		}

		public override void CloseWin(GameObject _go)
		{
			base.CloseWin(_go);
			mRt.RemoveWinFormation();
		}
	}
}
