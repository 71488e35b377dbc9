using UnityEngine;

namespace mivitia.VeldeTor
{
	// 幻晶池信息界面: 建筑说明, 幻神石每小时产量、下一颗的倒计时与最大储存
	public class UWinZhaocaimaoMes : UWin
	{
		public UMain mRt;
		public RgContainer mWinZhaocaimaoMes;
		private RgContainer mBgCont;

		public override void Init(UMain _uMain)
		{
			mRt = _uMain;
			AddStatic();
			UtilUI.SetWinNewEffect2(mWinZhaocaimaoMes, null);
		}

		private void AddStatic()
		{
			UtilUI.CreateColorCoverLayer(this);
			mWinZhaocaimaoMes = RgCreator.CreateContainer(this, "mWinZhaocaimaoMes", 0, 0, 0);
			mWinZhaocaimaoMes.SetPanel(false).depth = 3;

			RgSprite tBg = RgCreator.CreateSprite(mWinZhaocaimaoMes, Cf.Path_Atlas_Base + "Base", "panel_bg_7", 242, -6, 1);
			tBg.SetStyle(UIBasicSprite.Type.Sliced);
			tBg.SetWH(458, 626);

			mBgCont = UWinTool.CreatPetPainted(this, -1000, -86, 5, 15, 1, true, 2);
			UtilUI.ContLeftShowEffect(mBgCont, -323, 0.35f);

			RgSprite tClose = RgCreator.CreateSprite(mWinZhaocaimaoMes, Cf.Path_Atlas_Base + "Base", "close_btn", 418, 284, 5);
			tClose.GetEventLis().onClick += CloseWin;

			RgCreator.CreateSprite(mWinZhaocaimaoMes, Cf.Path_Atlas_Base + "Base", "panel_name_bg", 248, 290, 2);
			RgCreator.CreateSprite(mWinZhaocaimaoMes, Cf.Path_Atlas_Text + "Text", "zhaocaimao", 248, 292, 4);
			RgCreator.CreateTexture(mWinZhaocaimaoMes, Cf.Path_ExternalTextures + "panel_tx_5", "panel_tx_5", 242, 113, 2);

			UtilIcon.GetResourceIcon(mWinZhaocaimaoMes, -57.5f, 233, 3, Cf.ItemKindEnum.Gem);
			UtilIcon.GetResourceIcon(mWinZhaocaimaoMes, -57.5f, 273, 3, Cf.ItemKindEnum.Gold);

			RgSprite tDescBg = RgCreator.CreateSprite(mWinZhaocaimaoMes, Cf.Path_Atlas_Base + "Base", "panel_bg_1", 242, -131, 2);
			tDescBg.SetStyle(UIBasicSprite.Type.Sliced);
			tDescBg.SetWH(426, 188);
			RgLabel tDesc = RgCreator.CreateText(mWinZhaocaimaoMes, RDBuild.GetById(Cf.BuildEnum.Pool).desc, 40, -49, 10, 18, UIWidget.Pivot.TopLeft).SetMaxWidth(404);
			tDesc.SetSpacling(1, 4);
			tDesc.SetShadow(Color.black);

			//返回
			RgSprite tBtn = RgCreator.CreateSprite(mWinZhaocaimaoMes, Cf.Path_Atlas_Base + "Base", "bg_3", 242, -266, 9);
			tBtn.SetStyle(UIBasicSprite.Type.Sliced);
			tBtn.SetWH(430, 66);
			RgCreator.CreateSprite(mWinZhaocaimaoMes, Cf.Path_Atlas_Text + "Text", "fanhui", 242, -266, 10);
			RgSprite tPress = UtilUI.AddPressEffect(mWinZhaocaimaoMes, "bg_3", 242, -266, 9);
			tPress.SetStyle(UIBasicSprite.Type.Sliced);
			tPress.SetWH(430, 66);
			tPress.active = false;
			UIEventListener tLis = tBtn.GetEventLis(false);
			tLis.onPress += (GameObject _go, bool _press) => { tPress.active = _press; };
			tLis.onClick += CloseWin;

			//产量与储存: 幻神石每 3600*(1+VIP加速) 秒产出一颗, 见 UNetwork.GemTimeDown
			RgSprite tBox = RgCreator.CreateSprite(mWinZhaocaimaoMes, Cf.Path_Atlas_Base + "Base", "panel_bg_10", 242, -146.8f, 3);
			tBox.SetStyle(UIBasicSprite.Type.Sliced);
			tBox.SetWH(410, 144);
			for (int i = 0; i < 2; i++)
			{
				RgSprite tRow = RgCreator.CreateSprite(mWinZhaocaimaoMes, Cf.Path_Atlas_Base + "Base", "panel_bg_9", 242, -124.4f - i * 66.5f, 4);
				tRow.SetStyle(UIBasicSprite.Type.Sliced);
				tRow.SetWH(380, 38);
			}
			RDVIP.VIPInfo tVip = RDVIP.GetVIPInfo(Dt.inst.dCub.v);
			RgCreator.CreateText(mWinZhaocaimaoMes, Lang.inst().Get(2, 245), 53.7f, -91.9f, 5, 18, UIWidget.Pivot.Left);
			RgCreator.CreateText(mWinZhaocaimaoMes, "+" + (1f + tVip.gemAddSpeed) + Lang.inst().Get(2, 246), 419.5f, -124.4f, 5, 18, UIWidget.Pivot.Right);
			RgLabel tTime = RgCreator.CreateText(mWinZhaocaimaoMes, "00:00:00", 410f, -124.4f, 5, 18, UIWidget.Pivot.Right);
			RgCreator.CreateText(mWinZhaocaimaoMes, Lang.inst().Get(2, 247), 53.7f, -157.4f, 5, 18, UIWidget.Pivot.Left);
			RgCreator.CreateText(mWinZhaocaimaoMes, tVip.gemMax + Lang.inst().Get(2, 248), 426.3f, -190.9f, 5, 18, UIWidget.Pivot.Right);
			UtilUI.CountDown(mWinZhaocaimaoMes, (int)Dt.inst.dCsb.gt, tTime);
		}

		public override void CloseWin(GameObject _go)
		{
			UtilUI.ContLeftOutEffect(mBgCont, -1000, 0.35f);
			UtilUI.SetWinNewEffect3(mWinZhaocaimaoMes, () =>
			{
				base.CloseWin(_go);
				mRt.RemoveWinZhaocaimaoMes();
				mRt.RemoveUBg();
				mRt.UpdateInitial(false);
			});
		}
	}
}
