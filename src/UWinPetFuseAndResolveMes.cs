using UnityEngine;

namespace mivitia.VeldeTor
{
	// 御神坛信息界面: 建筑说明, 前往式神融合或式神唤醒
	public class UWinPetFuseAndResolveMes : UWin
	{
		public UMain mRt;
		public RgContainer mWinCont;
		private RgContainer mBgCont;

		public override void Init(UMain _uMain)
		{
			mRt = _uMain;
			AddStatic();
			UtilUI.SetWinNewEffect2(mWinCont, null);
		}

		private void AddStatic()
		{
			UtilUI.CreateColorCoverLayer(this);
			mWinCont = RgCreator.CreateContainer(this, "mWinCont", 0, 0, 0);
			mWinCont.SetPanel(false).depth = 3;

			RgSprite tBg = RgCreator.CreateSprite(mWinCont, Cf.Path_Atlas_Base + "Base", "panel_bg_7", 242, -6, 1);
			tBg.SetStyle(UIBasicSprite.Type.Sliced);
			tBg.SetWH(458, 626);

			mBgCont = UWinTool.CreatPetPainted(this, -1000, -86, 5, 13, 1, true, 2);
			UtilUI.ContLeftShowEffect(mBgCont, -323, 0.35f);

			RgSprite tClose = RgCreator.CreateSprite(mWinCont, Cf.Path_Atlas_Base + "Base", "close_btn", 418, 284, 5);
			tClose.GetEventLis().onClick += CloseWin;

			RgCreator.CreateSprite(mWinCont, Cf.Path_Atlas_Base + "Base", "panel_name_bg", 248, 290, 2);
			RgCreator.CreateSprite(mWinCont, Cf.Path_Atlas_Text + "Text", "yushentan", 248, 292, 4);
			RgCreator.CreateTexture(mWinCont, Cf.Path_ExternalTextures + "panel_tx_6", "panel_tx_6", 242, 113, 2);

			UtilIcon.GetResourceIcon(mWinCont, -57.5f, 233, 3, Cf.ItemKindEnum.Gem);
			UtilIcon.GetResourceIcon(mWinCont, -57.5f, 273, 3, Cf.ItemKindEnum.Gold);

			RgSprite tDescBg = RgCreator.CreateSprite(mWinCont, Cf.Path_Atlas_Base + "Base", "panel_bg_1", 242, -131, 2);
			tDescBg.SetStyle(UIBasicSprite.Type.Sliced);
			tDescBg.SetWH(426, 188);
			RgLabel tDesc = RgCreator.CreateText(mWinCont, RDBuild.GetById(Cf.BuildEnum.YuShenTan).desc, 40, -42, 10, 18, UIWidget.Pivot.TopLeft).SetMaxWidth(404);
			tDesc.SetSpacling(1, 5);
			tDesc.SetShadow(Color.black);

			AddBtn("btnFuse", "shishenronghe", 132, delegate()
			{
				mRt.UpdateWinPetFuse();
			});
			AddBtn("btnResolve", "shishenhuanxing", 352, delegate()
			{
				mRt.UpdateWinPetResolve();
			});
		}

		//按钮: 先退场再打开对应界面
		private void AddBtn(string _name, string _text, float _x, MDele.MCallback _open)
		{
			RgSprite tBtn = RgCreator.CreateSprite(mWinCont, Cf.Path_Atlas_Base + "Base", "bg_3", _x, -266, 9);
			tBtn.go.name = _name;
			tBtn.SetStyle(UIBasicSprite.Type.Sliced);
			tBtn.SetWH(200, 66);
			RgCreator.CreateSprite(mWinCont, Cf.Path_Atlas_Text + "Text", _text, _x, -266, 10);
			tBtn.GetEventLis(false).onClick += delegate(GameObject _go)
			{
				UtilUI.ContLeftOutEffect(mBgCont, -1000, 0.35f);
				UtilUI.SetWinNewEffect3(mWinCont, () =>
				{
					RemoveSelf();
					mRt.RemoveUBg();
					_open();
				});
			};
		}

		protected virtual void RemoveSelf()
		{
			mRt.RemoveWinPetFuseAndResolveMes();
		}

		public override void CloseWin(GameObject _go)
		{
			UtilUI.ContLeftOutEffect(mBgCont, -1000, 0.35f);
			UtilUI.SetWinNewEffect3(mWinCont, () =>
			{
				base.CloseWin(_go);
				RemoveSelf();
				mRt.RemoveUBg();
				mRt.UpdateInitial(false);
			});
		}
	}
}
