/*
 * Builds an info window with two buttons that open the fusion window or the awakening window. Each
 * button calls RemoveUBg before opening its window.
 */
namespace mivitia.VeldeTor
{
	// 御神坛信息界面: 建筑说明, 前往式神融合或式神唤醒
	public class UWinPetFuseAndResolveMes : UWinBuildMes
	{
		protected override void AddStatic()
		{
			AddInfo(13, "yushentan", "panel_tx_6", Cf.BuildEnum.YuShenTan);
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
			// Passes through to the base button builder at y 200, then renames the returned
			// sprite.
			AddBtn(_text, _x, 200, () =>
			{
				mRt.RemoveUBg();
				_open();
			}).go.name = _name;
		}

		protected override void RemoveSelf()
		{
			mRt.RemoveWinPetFuseAndResolveMes();
		}
	}
}
