/*
 * Shows a notice board before login and moves on to the account step once it is closed. Init
 * builds the fixed widgets, starts a WWW download from the notice address the SDK returns, and
 * registers CheckNotice to run on each update. CheckNotice waits until the download finishes, then
 * stops itself and puts the text into a scrollable masked label. The confirm button and the close
 * button both go to CloseWin, which removes the window and calls UpdateAccount.
 */
using UnityEngine;

namespace mivitia.VeldeTor
{
	//登录前的公告板: 读 SDK 给的公告地址, 关闭后进入登录界面
	public class UWinNotice : UWin
	{
		public UMain mRt;
		public RgContainer mWinNotice;
		private RgContainer mTextMask;
		private WWW mWww;

		public override void Init(UMain _uMain)
		{
			mRt = _uMain;
			AddStatic();
			UtilUI.SetWinScaleEffect(mWinNotice, null);

			mWww = new WWW(VeldeTor.instance.theSDK.getNoticeUrl());
			RegisterUpdate(CheckNotice);
		}

		private void AddStatic()
		{
			mWinNotice = RgCreator.CreateContainer(this, "mWinNotice", 0, 0, 0);
			mWinNotice.SetPanel(false).depth = 4;
			UtilUI.CreateCoverLayer(mWinNotice, 170u);

			RgTexture tBg = RgCreator.CreateTexture(mWinNotice, "internalNGUI/Textures/panel_0", "panel_0", 0, -20, 1, UIWidget.Pivot.Center);
			tBg.SetStyle(UIBasicSprite.Type.Sliced, new Vector4(53, 35, 53, 125));
			tBg.SetWH(760, 520);
			tBg.GetCollider();

			RgCreator.CreateSprite(mWinNotice, Cf.ATLAS_BASE, Cf.PANEL_NAME_BG, 0, 220, 2);
			RgCreator.CreateSprite(mWinNotice, Cf.ATLAS_TEXT, "gonggao", 0, 222, 3);

			RgSprite tTextBg = RgCreator.CreateSprite(mWinNotice, Cf.ATLAS_BASE, Cf.PANEL_BG_2, 0, -20, 2);
			tTextBg.SetStyle(UIBasicSprite.Type.Sliced);
			tTextBg.SetWH(700, 360);

			//确定: 关闭公告
			RgSprite tSure = RgCreator.CreateSprite(mWinNotice, Cf.ATLAS_BASE, Cf.BG_3, 0, -240, 3);
			tSure.go.name = "btnSure";
			RgCreator.CreateSprite(mWinNotice, Cf.ATLAS_TEXT, "queding", 0, -240, 4);
			tSure.GetEventLis(false, true).onClick += CloseWin;

			RgSprite tClose = RgCreator.CreateSprite(mWinNotice, Cf.ATLAS_BASE, Cf.CLOSE_BTN, 360, 225, 5);
			tClose.GetEventLis().onClick += CloseWin;
		}

		//公告读完后显示, 读不到时为空
		private void CheckNotice()
		{
			// mWww is cleared after the first completed poll, so any later call that comes before
			// the unregister takes effect returns here.
			if (mWww == null || !mWww.isDone)
			{
				return;
			}
			UnRegisterUpdate(CheckNotice);
			// A download error shows an empty board rather than the error text.
			string tText = string.IsNullOrEmpty(mWww.error) ? mWww.text : string.Empty;
			mWww = null;

			// Any earlier mask is destroyed first, so a second run does not stack two labels.
			mTextMask = UtilG.Destory(mTextMask);
			mTextMask = UtilUI.CreateMask(mWinNotice, new Vector3(0, -20, 0), new Vector4(0, 0, 680, 340), 5);
			// The label is anchored top-left at (-330, 160) inside the 680x340 mask, which leaves
			// a 10-pixel margin, and it wraps at 660.
			RgLabel tLabel = RgCreator.CreateText(mTextMask, tText, -330, 160, 2, 22, UIWidget.Pivot.TopLeft, 0, 0xFAECBBFF);
			tLabel.SetMaxWidth(660);
			tLabel.SpacingY = 6;
			tLabel.SetDragScroll(mTextMask.parent.tf, UIScrollView.Movement.Vertical);
		}

		public override void CloseWin(GameObject _go)
		{
			base.CloseWin(_go);
			// Unregistering here also stops the poll when the window is closed before the download
			// has finished.
			UnRegisterUpdate(CheckNotice);
			mRt.RemoveWinNotice();
			mRt.UpdateAccount();
		}
	}
}
