/*
 * Gem pool info window: fills the shared building layout with a back button, then a box showing
 * hourly output with the VIP bonus, a countdown to the next gem and the VIP storage cap.
 */
namespace mivitia.VeldeTor
{
	// 幻晶池信息界面: 建筑说明, 幻神石每小时产量、下一颗的倒计时与最大储存
	public class UWinZhaocaimaoMes : UWinBuildMes
	{
		protected override void AddStatic()
		{
			AddInfo(15, "zhaocaimao", "panel_tx_5", Cf.BuildEnum.Pool);
			//返回
			AddBtn("fanhui", 242, 430, null);

			//产量与储存: 幻神石每 3600*(1+VIP加速) 秒产出一颗, 见 UNetwork.GemTimeDown
			RgSprite tBox = RgCreator.CreateSprite(mWinCont, Cf.Path_Atlas_Base + "Base", "panel_bg_10", 242, -146.8f, 3);
			tBox.SetStyle(UIBasicSprite.Type.Sliced);
			tBox.SetWH(410, 144);
			// Two row backgrounds, at y -124.4 and -190.9, sit behind the countdown and cap texts.
			for (int i = 0; i < 2; i++)
			{
				RgSprite tRow = RgCreator.CreateSprite(mWinCont, Cf.Path_Atlas_Base + "Base", "panel_bg_9", 242, -124.4f - i * 66.5f, 4);
				tRow.SetStyle(UIBasicSprite.Type.Sliced);
				tRow.SetWH(380, 38);
			}
			RDVIP.VIPInfo tVip = RDVIP.GetVIPInfo(Dt.inst.dCub.v);
			RgCreator.CreateText(mWinCont, Lang.inst().Get(2, 245), 53.7f, -91.9f, 5, 18, UIWidget.Pivot.Left);
			// Shows 1 plus the VIP bonus, so gemAddSpeed 0.5 shows "+1.5".
			RgCreator.CreateText(mWinCont, "+" + (1f + tVip.gemAddSpeed) + Lang.inst().Get(2, 246), 419.5f, -124.4f, 5, 18, UIWidget.Pivot.Right);
			RgLabel tTime = RgCreator.CreateText(mWinCont, "00:00:00", 410f, -124.4f, 5, 18, UIWidget.Pivot.Right);
			RgCreator.CreateText(mWinCont, Lang.inst().Get(2, 247), 53.7f, -157.4f, 5, 18, UIWidget.Pivot.Left);
			RgCreator.CreateText(mWinCont, tVip.gemMax + Lang.inst().Get(2, 248), 426.3f, -190.9f, 5, 18, UIWidget.Pivot.Right);
			// The countdown writes into tTime, starting from dCsb.gt truncated to an int.
			UtilUI.CountDown(mWinCont, (int)Dt.inst.dCsb.gt, tTime);
		}

		protected override void RemoveSelf()
		{
			mRt.RemoveWinZhaocaimaoMes();
		}
	}
}
