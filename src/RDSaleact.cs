/*
 * Stores the two sale activities from a network payload. CombineNet assigns the payload's objects
 * themselves, so both hold the same references.
 */
using System.Collections.Generic;

namespace mivitia.VeldeTor
{
	//限时活动: 累计充值与累计消费
	public class RDSaleact : RD
	{
		public STs paycnt;
		public STs costcnt;

		public override void CombineNet(DNet _data)
		{
			if (_data == null) return;
			DNetSaleact tData = (DNetSaleact)_data;
			paycnt = tData.paycnt;
			costcnt = tData.costcnt;
		}

		//一档奖励
		public class PTs
		{
			public int i;		//档位id, 领取时发回服务器
			public int n;		//需要累计的数额
			public int f;		//0 未达成 1 可领取 2 已领取
			public string info;	//奖励 "id,数量;id,数量"
		}

		//一个活动
		public class STs
		{
			public string btime;
			public string etime;
			public int cnt;		//已累计数额
			public List<PTs> ps;
		}
	}

	/// <summary>
	/// Payload shape read by CombineNet; its fields match RDSaleact one to one.
	/// </summary>
	public class DNetSaleact : DNet
	{
		public RDSaleact.STs paycnt;
		public RDSaleact.STs costcnt;
	}
}
