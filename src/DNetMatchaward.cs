using System.Collections.Generic;

namespace mivitia.VeldeTor
{
	//试炼塔赛季奖励: 上次排名 p, 历史最高 t, 每个名次的奖励 ts
	public class DNetMatchaward : DNet
	{
		public int p;
		public int t;
		public List<Rank> ts;

		public class Rank
		{
			public int i;		//名次
			public List<Award> ms;
		}

		public class Award
		{
			public int t;		//类型
			public int i;
			public int n;
		}
	}
}
