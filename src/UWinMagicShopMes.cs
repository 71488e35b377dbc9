using UnityEngine;

namespace mivitia.VeldeTor
{
	//魔能商店建筑信息, 可前往商店
	public class UWinMagicShopMes : UWin
	{
		public UMain mRt;
		public RgContainer mWinMagicShopMes;
		private RgContainer mBgCont;

		public override void Init(UMain _uMain)
		{
			mRt = _uMain;
			AddStatic();
			UtilUI.SetWinNewEffect2(mWinMagicShopMes, null);
		}

		private void AddStatic()
		{
			UtilUI.CreateColorCoverLayer(this);
			mWinMagicShopMes = RgCreator.CreateContainer(this, "mWinMagicShopMes", 0, 0, 0);
			mWinMagicShopMes.SetPanel(false).depth = 3;

			RgSprite tBg = RgCreator.CreateSprite(mWinMagicShopMes, Cf.ATLAS_BASE, Cf.PANEL_BG_7, 242, -6, 1);
			tBg.SetStyle(UIBasicSprite.Type.Sliced);
			tBg.SetWH(458, 626);

			mBgCont = UtilIcon.CreatePanelBg(this, -1000, -86, 2);
			UtilUI.ContLeftShowEffect(mBgCont, -323, 0.35f);

			RgSprite tClose = RgCreator.CreateSprite(mWinMagicShopMes, Cf.ATLAS_BASE, Cf.CLOSE_BTN, 418, 284, 5);
			tClose.GetEventLis().onClick += CloseWin;

			RgCreator.CreateSprite(mWinMagicShopMes, Cf.ATLAS_BASE, Cf.PANEL_NAME_BG, 248, 290, 2);
			RgCreator.CreateSprite(mWinMagicShopMes, Cf.ATLAS_TEXT, "monengshangdian", 248, 292, 4);
			RgCreator.CreateTexture(mWinMagicShopMes, Cf.Path_ExternalTextures + "panel_tx_5", "panel_tx_5", 242, 113, 2);

			UtilIcon.GetResourceIcon(mWinMagicShopMes, -57.5f, 233, 3, Cf.ItemKindEnum.Gem);
			UtilIcon.GetResourceIcon(mWinMagicShopMes, -57.5f, 273, 3, Cf.ItemKindEnum.Gold);

			RgSprite tDescBg = RgCreator.CreateSprite(mWinMagicShopMes, Cf.ATLAS_BASE, Cf.PANEL_BG_1, 242, -131, 2);
			tDescBg.SetStyle(UIBasicSprite.Type.Sliced);
			tDescBg.SetWH(426, 188);
			RgLabel tDesc = RgCreator.CreateText(mWinMagicShopMes, RDBuild.GetById(Cf.BuildEnum.MagicShop).desc, 40, -49, 10, 18, UIWidget.Pivot.TopLeft).SetMaxWidth(404);
			tDesc.SetSpacling(1, 5);
			tDesc.SetShadow(Color.black);

			//进入商店
			RgSprite tGo = RgCreator.CreateSprite(mWinMagicShopMes, Cf.ATLAS_BASE, Cf.BG_3, 242, -266, 9);
			tGo.SetStyle(UIBasicSprite.Type.Sliced);
			tGo.SetWH(430, 66);
			tGo.go.name = "btnGo";
			RgCreator.CreateSprite(mWinMagicShopMes, Cf.ATLAS_TEXT, "jinrushangdian", 242, -266, 10);
			tGo.GetEventLis(false, true).onClick += GoWin;
		}

		public void GoWin(GameObject _go)
		{
			UtilUI.ContLeftOutEffect(mBgCont, -1000, 0.35f);
			UtilUI.SetWinNewEffect3(mWinMagicShopMes, delegate ()
			{
				mRt.RemoveWinMagicShopMes();
				mRt.UpdateWinMagicShop();
			});
		}

		public override void CloseWin(GameObject _go)
		{
			UtilUI.ContLeftOutEffect(mBgCont, -1000, 0.35f);
			UtilUI.SetWinNewEffect3(mWinMagicShopMes, delegate ()
			{
				base.CloseWin(_go);
				mRt.RemoveWinMagicShopMes();
				mRt.RemoveUBg();
				mRt.UpdateInitial(false);
			});
		}
	}
}
