/*
 * Portal info window: fills the shared building layout, and its go button clears the background
 * and opens the world map.
 */
namespace mivitia.VeldeTor
{
	// 传送门信息界面: 建筑说明, 前往世界地图
	public class UWinWaiyumenMes : UWinBuildMes
	{
		protected override void AddStatic()
		{
			AddInfo(15, "waiyumen", "panel_tx_2", Cf.BuildEnum.Transport);
			//前往
			AddBtn("qianwang", 242, 430, () =>
			{
				mRt.RemoveUBg();
				mRt.UpdateWorldMap();
			});
		}

		protected override void RemoveSelf()
		{
			mRt.RemoveWinWaiyumenMes();
		}
	}
}
