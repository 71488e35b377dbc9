namespace mivitia.VeldeTor
{
	// 召唤书(召唤卷轴): 服务器 summon.scroll 的一项
	public class SummonBookScroll
	{
		public int id;			//道具 id, 也是召唤方式
		public int count;		//拥有数量
		public float cost;		//单次召唤的铜币花费
		public int num;			//发给服务器的召唤类型
		public string lv = string.Empty;	//召唤出的等级范围 "最低,最高"
	}
}
