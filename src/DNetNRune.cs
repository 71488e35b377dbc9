using System.Collections.Generic;

namespace mivitia.VeldeTor
{
	//御守列表 (玩家仓库或一个式神身上), 由 RDNRune 组合
	public class DNetNRune : DNet
	{
		public List<DNetRune> ts;
	}
}
