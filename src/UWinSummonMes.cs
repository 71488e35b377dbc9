/*
 * Summon circle info window: fills the shared building layout, and its go button clears the
 * background and opens the summon window.
 */
namespace mivitia.VeldeTor
{
	// 召唤阵信息界面: 建筑说明, 前往召唤
	public class UWinSummonMes : UWinBuildMes
	{
		protected override void AddStatic()
		{
			AddInfo(3, "zhaohuanzhen", "panel_tx_5", Cf.BuildEnum.Summon);
			//前往
			AddBtn("qianwang", 242, 430, () =>
			{
				mRt.RemoveUBg();
				mRt.UpdateWinSummon();
			});
		}

		protected override void RemoveSelf()
		{
			mRt.RemoveWinSummonMes();
		}
	}
}
