using System.Collections.Generic;

namespace mivitia.VeldeTor
{
	//试炼塔排行: 自己的 r/n/l/t 与榜单 ts
	public class DNetTowerank : DNet
	{
		public int r;			//名次
		public string n;		//名字
		public int l;			//关卡码
		public string t;		//用时
		public List<Rank> ts;

		public class Rank
		{
			public int r;
			public string n;
			public int l;
			public string t;
		}
	}
}
