/*
 * Builds an info window from the shared building-info layout with one back button, and removes
 * itself through the main UI object.
 */
namespace mivitia.VeldeTor
{
	// 神殿信息界面: 建筑说明, 返回
	public class UWinMingshenhaoMes : UWinBuildMes
	{
		protected override void AddStatic()
		{
			AddInfo(1, "mingshenhao", "panel_tx_1", Cf.BuildEnum.Hospital);
			//返回
			AddBtn("fanhui", 242, 430, null);
		}

		protected override void RemoveSelf()
		{
			mRt.RemoveWinMingshenhaoMes();
		}
	}
}
