using System.Collections.Generic;

namespace mivitia.VeldeTor
{
	//式神融合 (ac=petfuse): 可融合的配方
	public class DNetFuse : DNet
	{
		public List<Ts> ts;

		public class Ts
		{
			public int i;			//配方id
			public int ki;			//融合出的式神kindId
			public string need;		//材料 "kindId,lv;..."
			public int g;			//金币费用
		}
	}
}
