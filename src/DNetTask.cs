using System.Collections.Generic;

namespace mivitia.VeldeTor
{
	//一类任务 (daily/challenge/honor) 的进度, 由 RDTask 与任务表组合
	public class DNetTask : DNet
	{
		public List<Item> ts;

		public class Item
		{
			public int id;
			public int num;		//已完成数
			public int flag;	//0 进行中, 1 可领取, 2 已领取
		}
	}
}
