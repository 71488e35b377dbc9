using System.Collections.Generic;

namespace mivitia.VeldeTor
{
	//每日充值活动
	public class DNetDailypay : DNet
	{
		public string btime;
		public string etime;
		public List<Ts> ts;

		//一天
		public class Ts
		{
			public int m;		//需充值数
			public string c;	//奖励 "id,数量;id,数量"
			public int f;		//0 未充值 1 可领取 2 已领取
			public int d;		//领取时发回服务器
		}
	}
}
