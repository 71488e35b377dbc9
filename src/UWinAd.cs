/*
 * Shows an advert popup that contains a clickable image, which opens an external link, and a close
 * button. A full-screen, almost transparent sprite with a collider sits under both and catches
 * input meant for what lies behind. The panel uses depth 30 and sortingOrder 25. A caller may
 * register a callback through SetCloseCallback, and CloseWin invokes it after the window is
 * removed from UMain.
 */
using System;
using UnityEngine;
namespace mivitia.VeldeTor
{
	public class UWinAd : UWin
	{
		public UMain mRt;
		public RgContainer mWinCont;
		public RgContainer mMesCont;
		public RgContainer mEffCont;
		private MDele.MCallback mCloseCallback;
		public UWinAd()
		{
		}

		public override void Init(UMain _uMain)
		{
			base.Init(_uMain);
			this.mRt = _uMain;
			this.AddStatic();
		}

		private void AddStatic()
		{
			// Any earlier container is released first, so calling AddStatic again does not stack
			// two copies.
			this.mWinCont = UtilG.Destory<RgContainer>(this.mWinCont);
			this.mWinCont = RgCreator.CreateContainer(this, "mWinCont", 0f, 0f, 0, 0f);
			this.mWinCont.SetPanel(false).depth = 30;
			this.mWinCont.SetPanel(false).sortingOrder = 25;
			// The coloured cover is added only while guide step one is active.
			if (Cf.IsHaveGuide(Cf.GuideStep.Step_one))
			{
				UtilUI.CreateColorCoverLayer(this.mWinCont, 1f);
			}
			RgSprite rgSprite = RgCreator.CreateSprite(this.mWinCont, "internalNGUI/Atlas/Base/Base", "bg_white", 0f, 0f, 1, UIWidget.Pivot.Center, 0f);
			rgSprite.SetStyle(UIBasicSprite.Type.Sliced);
			// Because the sprite is centred, twice the app screen size reaches past every edge.
			// Alpha 0.01 keeps it invisible, while the collider still receives clicks.
			rgSprite.SetWH(Cf.screenToAppWidth * 2f, Cf.screenToAppHeight * 2f);
			rgSprite.SetAlpha(0.01f);
			rgSprite.GetCollider();
			RgTexture rgTexture = RgCreator.CreateTexture(this.mWinCont, "internalNGUI/Textures/panel_tx_10", "panel_tx_10", 0f, 0f, 2, UIWidget.Pivot.Center);
			UIEventListener eventLis = rgTexture.GetEventLis(true, true, null);
			eventLis.onClick = (UIEventListener.VoidDelegate)Delegate.Combine(eventLis.onClick, new UIEventListener.VoidDelegate(this.GoHttp));
			RgSprite rgSprite2 = RgCreator.CreateSprite(this.mWinCont, "internalNGUI/Atlas/Base/Base", "close_btn", 208f, 149f, 5, UIWidget.Pivot.Center, 0f);
			UIEventListener eventLis2 = rgSprite2.GetEventLis(true, true, null);
			eventLis2.onClick = (UIEventListener.VoidDelegate)Delegate.Combine(eventLis2.onClick, new UIEventListener.VoidDelegate(this.CloseWin));
		}

		private void GoHttp(GameObject _go)
		{
			// Clicking the image opens a fixed address through the platform's URL handler.
			Application.OpenURL("https://store.example/app");
		}

		public void SetCloseCallback(MDele.MCallback _callback)
		{
			this.mCloseCallback = _callback;
		}

		public override void CloseWin(GameObject _go)
		{
			base.CloseWin(_go);
			this.mRt.RemoveWinAd();
			// The callback is optional and runs only after the window has been removed.
			if (this.mCloseCallback != null)
			{
				this.mCloseCallback();
			}
		}
	}
}
