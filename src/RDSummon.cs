/*
 * Holds the summon screen data: costs, star ranges, summon books and the free-summon countdown.
 * CombineNet copies every field from the server's DNetSummon.
 */
using System.Collections.Generic;

namespace mivitia.VeldeTor
{
	//召唤: 宝石召唤, 友情召唤, 召唤书, 免费召唤倒计时
	public class RDSummon : RD
	{
		public int costgold;		//宝石召唤单次花费
		public int costfrd;		//友情召唤单次花费
		public string lvgold;		//宝石召唤星级范围 "最低,最高"
		public string lvfrd;		//友情召唤星级范围 "最低,最高"
		public List<SummonBookScroll> scroll;
		public int timejesu;		//免费召唤剩余秒数

		public override void CombineNet(DNet _data)
		{
			if (_data == null) return;
			// A null payload returns early and keeps the old values; a DNet of any other type
			// fails this cast.
			DNetSummon tData = (DNetSummon)_data;
			costgold = tData.costgold;
			costfrd = tData.costfrd;
			lvgold = tData.lvgold;
			lvfrd = tData.lvfrd;
			scroll = tData.scroll;
			timejesu = tData.timejesu;
		}
	}

	public class DNetSummon : DNet
	{
		public int costgold;
		public int costfrd;
		public string lvgold;
		public string lvfrd;
		public List<SummonBookScroll> scroll;
		public int timejesu;
	}
}
