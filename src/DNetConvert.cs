using System.Collections.Generic;

namespace mivitia.VeldeTor
{
	//御神坛兑换列表
	public class DNetConvert : DNet
	{
		public int cd;		//剩余刷新次数
		public int fgold;	//刷新花费宝石
		public int fnum;	//刷新花费道具40011
		public int time;	//距重置的秒数
		public List<RDYuShenTan.CTs> ts;
	}
}
