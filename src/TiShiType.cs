/*
 * Confirmation prompt kinds, each with a fixed integer value.
 */
namespace mivitia.VeldeTor
{
	//确认提示框的类型
	public enum TiShiType
	{
		DuiHuan = 3,
		JieSan = 4,
	}
}
