/*
 * Pause window shown over the fight, with a single continue button that closes it.
 */
using UnityEngine;

namespace mivitia.VeldeTor
{
	//战斗暂停: 时间已停, 点继续恢复战斗
	public class UWinFightSet : UWin
	{
		public UMain mRt;
		public RgContainer mWinFightSet;

		public override void Init(UMain _uMain)
		{
			mRt = _uMain;
			mWinFightSet = RgCreator.CreateContainer(this, "mWinFightSet", 0, 0, 0);
			mWinFightSet.SetPanel(false).depth = 10;
			UtilUI.CreateCoverLayer(mWinFightSet, 170u);

			RgSprite tBg = RgCreator.CreateSprite(mWinFightSet, Cf.ATLAS_BASE, Cf.PANEL_BG_7, 0, 0, 1);
			tBg.SetStyle(UIBasicSprite.Type.Sliced);
			tBg.SetWH(420, 240);
			tBg.GetCollider();
			RgCreator.CreateSprite(mWinFightSet, Cf.ATLAS_TEXT, "zanting", 0, 60, 2);

			RgSprite tGoOn = RgCreator.CreateSprite(mWinFightSet, Cf.ATLAS_BASE, Cf.BG_3, 0, -50, 2);
			tGoOn.go.name = "btnGoOn";
			RgCreator.CreateSprite(mWinFightSet, Cf.ATLAS_TEXT, "jixu", 0, -50, 3);
			tGoOn.GetEventLis(false, true).onClick += CloseWin;
		}

		public override void CloseWin(GameObject _go)
		{
			base.CloseWin(_go);
			// With a fight menu present, continuing goes through the menu's pause-state step and
			// this window is not removed here. Otherwise it removes itself.
			if (mRt.uMenu != null)
			{
				mRt.uMenu.SetPauseNextState();
			}
			else
			{
				mRt.RemoveWinFightSet();
			}
		}
	}
}
