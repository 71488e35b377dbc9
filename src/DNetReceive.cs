using System.Collections.Generic;

namespace mivitia.VeldeTor
{
	//服务器发放的奖励 (receive), 由 RDReceive 组合
	public class DNetReceive : DNet
	{
		public int s;			//金币
		public int p;			//体力
		public int g;			//元宝
		public int pvp;			//竞技币
		public int h;			//荣誉
		public List<DNetRune> rune;
		public List<DNetEssence> essence;
		public List<DNetUnit> pet;
		public List<DNetItem> item;
	}
}
