using System.Collections.Generic;

namespace mivitia.VeldeTor
{
	//试炼塔阶段 (BOSS 关) 奖励
	public class DNetStageAward : DNet
	{
		public List<Award> ts;

		public class Award
		{
			public int t;		//类型
			public int g;		//物品id
			public int n;
			public int i;		//关卡码
		}
	}
}
