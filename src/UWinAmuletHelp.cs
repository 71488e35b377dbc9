/*
 * Shows a help overlay that has a dimming cover, a picture with a scale effect and a close button.
 * Closing it removes the window, then hands control back to the guide by calling the policy
 * centre, setting the guide step index to 2 and starting the compulsory guide.
 */
using System;
using UnityEngine;
namespace mivitia.VeldeTor
{
	public class UWinAmuletHelp : UWin
	{
		public UMain mRt;
		public RgContainer mWinAmuletHelp;
		public UWinAmuletHelp()
		{
		}

		public override void Init(UMain _uMain)
		{
			this.mRt = _uMain;
			this.AddStatic();
		}

		private void AddStatic()
		{
			this.mWinAmuletHelp = RgCreator.CreateContainer(this, "mWinGuideHelp", 0f, 0f, 0, -700f);
			this.mWinAmuletHelp.SetPanel(false).depth = 4;
			UtilUI.CreateCoverLayer(this.mWinAmuletHelp, 204u);
			RgTexture rgTexture = RgCreator.CreateTexture(this.mWinAmuletHelp, "internalNGUI/Textures/panel_guide_tx2", "panel_guide_tx2", 0f, 0f, 1, UIWidget.Pivot.Center);
			// The scale effect is tied to the picture texture, so the help image is the part that
			// scales.
			UtilUI.WinScaleEffect(this.mWinAmuletHelp, rgTexture);
			RgSprite rgSprite = RgCreator.CreateSprite(this.mWinAmuletHelp, "internalNGUI/Atlas/Base/Base", "close_btn", 260f, 203f, 2, UIWidget.Pivot.Center, 0f);
			UIEventListener eventLis = rgSprite.GetEventLis(false, true, null);
			eventLis.onClick = (UIEventListener.VoidDelegate)Delegate.Combine(eventLis.onClick, new UIEventListener.VoidDelegate(this.CloseWin));
		}

		public override void CloseWin(GameObject _go)
		{
			base.CloseWin(_go);
			this.mRt.RemoveWinAmuletHelp();
			// These steps run in order after removal, so GUIDE_STEP_IDX is already 2 when
			// DoCompulsionGuide is called.
			World.instance.policyCenterWe.CallGuidFunc();
			Cf.GUIDE_STEP_IDX = 2;
			GuideManager.DoCompulsionGuide(this, UI.instance.uMain);
		}
	}
}
