/*
 * Trial tower info window: fills the shared building layout, and its go button clears the
 * background and then sends the "tower" request.
 */
namespace mivitia.VeldeTor
{
	// 试炼塔信息界面: 建筑说明, 前往试炼塔(tower 的回应打开试炼塔)
	public class UWinShiLianTaMes : UWinBuildMes
	{
		protected override void AddStatic()
		{
			AddInfo(11, "shilianta", "panel_tx_8", Cf.BuildEnum.ShiLianTa);
			//前往
			AddBtn("qianwang", 242, 430, () =>
			{
				mRt.RemoveUBg();
				RgNetwork.SendHttp(mRt, "tower");
			});
		}

		protected override void RemoveSelf()
		{
			mRt.RemoveWinShiLianTaMes();
		}
	}
}
