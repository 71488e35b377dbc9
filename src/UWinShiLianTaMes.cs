using UnityEngine;

namespace mivitia.VeldeTor
{
	// 试炼塔信息界面: 建筑说明, 前往试炼塔(tower 的回应打开试炼塔)
	public class UWinShiLianTaMes : UWin
	{
		public UMain mRt;
		public RgContainer mWinShiLianTaMes;
		private RgContainer mBgCont;

		public override void Init(UMain _uMain)
		{
			mRt = _uMain;
			AddStatic();
			UtilUI.SetWinNewEffect2(mWinShiLianTaMes, null);
		}

		private void AddStatic()
		{
			UtilUI.CreateColorCoverLayer(this);
			mWinShiLianTaMes = RgCreator.CreateContainer(this, "mWinShiLianTaMes", 0, 0, 0);
			mWinShiLianTaMes.SetPanel(false).depth = 3;

			RgSprite tBg = RgCreator.CreateSprite(mWinShiLianTaMes, Cf.Path_Atlas_Base + "Base", "panel_bg_7", 242, -6, 1);
			tBg.SetStyle(UIBasicSprite.Type.Sliced);
			tBg.SetWH(458, 626);

			mBgCont = UWinTool.CreatPetPainted(this, -1000, -86, 5, 11, 1, true, 2);
			UtilUI.ContLeftShowEffect(mBgCont, -323, 0.35f);

			RgSprite tClose = RgCreator.CreateSprite(mWinShiLianTaMes, Cf.Path_Atlas_Base + "Base", "close_btn", 418, 284, 5);
			tClose.GetEventLis().onClick += CloseWin;

			RgCreator.CreateSprite(mWinShiLianTaMes, Cf.Path_Atlas_Base + "Base", "panel_name_bg", 248, 290, 2);
			RgCreator.CreateSprite(mWinShiLianTaMes, Cf.Path_Atlas_Text + "Text", "shilianta", 248, 292, 4);
			RgCreator.CreateTexture(mWinShiLianTaMes, Cf.Path_ExternalTextures + "panel_tx_8", "panel_tx_8", 242, 113, 2);

			UtilIcon.GetResourceIcon(mWinShiLianTaMes, -57.5f, 233, 3, Cf.ItemKindEnum.Gem);
			UtilIcon.GetResourceIcon(mWinShiLianTaMes, -57.5f, 273, 3, Cf.ItemKindEnum.Gold);

			RgSprite tDescBg = RgCreator.CreateSprite(mWinShiLianTaMes, Cf.Path_Atlas_Base + "Base", "panel_bg_1", 242, -131, 2);
			tDescBg.SetStyle(UIBasicSprite.Type.Sliced);
			tDescBg.SetWH(426, 188);
			RgLabel tDesc = RgCreator.CreateText(mWinShiLianTaMes, RDBuild.GetById(Cf.BuildEnum.ShiLianTa).desc, 40, -49, 10, 18, UIWidget.Pivot.TopLeft).SetMaxWidth(404);
			tDesc.SetSpacling(1, 5);
			tDesc.SetShadow(Color.black);

			//前往
			RgSprite tBtn = RgCreator.CreateSprite(mWinShiLianTaMes, Cf.Path_Atlas_Base + "Base", "bg_3", 242, -266, 9);
			tBtn.SetStyle(UIBasicSprite.Type.Sliced);
			tBtn.SetWH(430, 66);
			RgCreator.CreateSprite(mWinShiLianTaMes, Cf.Path_Atlas_Text + "Text", "qianwang", 242, -266, 10);
			RgSprite tPress = UtilUI.AddPressEffect(mWinShiLianTaMes, "bg_3", 242, -266, 9);
			tPress.SetStyle(UIBasicSprite.Type.Sliced);
			tPress.SetWH(430, 66);
			tPress.active = false;
			UIEventListener tLis = tBtn.GetEventLis(false);
			tLis.onPress += (GameObject _go, bool _press) => { tPress.active = _press; };
			tLis.onClick += GoWin;
		}

		public void GoWin(GameObject _go)
		{
			UtilUI.ContLeftOutEffect(mBgCont, -1000, 0.35f);
			UtilUI.SetWinNewEffect3(mWinShiLianTaMes, () =>
			{
				mRt.RemoveWinShiLianTaMes();
				mRt.RemoveUBg();
				RgNetwork.SendHttp(mRt, "tower");
			});
		}

		public override void CloseWin(GameObject _go)
		{
			UtilUI.ContLeftOutEffect(mBgCont, -1000, 0.35f);
			UtilUI.SetWinNewEffect3(mWinShiLianTaMes, () =>
			{
				base.CloseWin(_go);
				mRt.RemoveWinShiLianTaMes();
				mRt.RemoveUBg();
				mRt.UpdateInitial(false);
			});
		}
	}
}
