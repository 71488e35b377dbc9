/*
 * Plain data for two shop item lists; the network payload below carries two lists of the same item
 * type.
 */
using System.Collections.Generic;

namespace mivitia.VeldeTor
{
	//商店: 荣誉商品与幻神石商品
	public class RDShopHonor
	{
		public List<RDShopHonorItem> honorList;
		public List<RDShopHonorItem> gemList;

		public class RDShopHonorItem
		{
			public int id;		//购买时发回服务器
			public int kind;	//2001~2006 资源, 10万以上式神, 其余道具
			public int num;
			public int price;
			public int cnt;		//剩余可购次数, <0 不限
		}
	}

	public class DNetShopHonor : DNet
	{
		public List<RDShopHonor.RDShopHonorItem> ts;
		public List<RDShopHonor.RDShopHonorItem> gs;
	}
}
