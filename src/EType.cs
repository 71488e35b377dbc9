/*
 * Two exchange item kinds, items and units, numbered from 1.
 */
namespace mivitia.VeldeTor
{
	//御神坛兑换项的种类
	public enum EType
	{
		T_Items = 1,
		T_Units = 2,
	}
}
