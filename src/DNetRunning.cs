/*
 * Marquee reply holding two last-seen ids and two lists of Ts texts.
 */
using System.Collections.Generic;

namespace mivitia.VeldeTor
{
	//跑马灯
	public class DNetRunning : DNet
	{
		public int gid;		//最后一条游戏公告id, 下次请求带上
		public int sid;		//最后一条系统公告id
		public List<Ts> gs;
		public List<Ts> ss;

		public class Ts
		{
			public string c;
		}
	}
}
