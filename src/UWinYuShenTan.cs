/*
 * Same as its base window, except that closing removes it through RemoveWinYuShenTan.
 */
namespace mivitia.VeldeTor
{
	// 御神坛界面: 同御神坛信息界面(说明与融合、唤醒两个入口), 关闭时移除自己
	public class UWinYuShenTan : UWinPetFuseAndResolveMes
	{
		protected override void RemoveSelf()
		{
			mRt.RemoveWinYuShenTan();
		}
	}
}
