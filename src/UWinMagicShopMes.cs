/*
 * Info window for the magic shop building; its one button leaves the window and then opens the
 * shop.
 */
namespace mivitia.VeldeTor
{
	// 魔能商店建筑信息, 可前往商店
	public class UWinMagicShopMes : UWinBuildMes
	{
		protected override void AddStatic()
		{
			AddInfo(0, "monengshangdian", "panel_tx_5", Cf.BuildEnum.MagicShop);
			//进入商店
			AddBtn("jinrushangdian", 242, 430, mRt.UpdateWinMagicShop).go.name = "btnGo";
		}

		protected override void RemoveSelf()
		{
			mRt.RemoveWinMagicShopMes();
		}
	}
}
