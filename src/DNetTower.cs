using System.Collections.Generic;

namespace mivitia.VeldeTor
{
	//试炼塔: 关卡码 c 与最高 h 为 8LLLSS (层 = %100000/100, 小关 = %100)
	public class DNetTower : DNet
	{
		public int c;
		public int h;
		public int t;			//赛季剩余秒数
		public int t1;
		public int sin;			//通关评价 0-5
		public int a;
		public int il;
		public int w;
		public int bl;
		public int x;
		public List<TowerZReward> ts;

		//通关宝箱里的一件奖励
		public class TowerZReward
		{
			public int g;		//类型
			public int i;
			public int n;
		}
	}
}
