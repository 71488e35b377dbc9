/*
 * Holds chat messages and system notices from a network payload. The lists are the payload's own
 * objects, assigned by reference.
 */
using System.Collections.Generic;

namespace mivitia.VeldeTor
{
	//聊天: 玩家发言与系统公告, 最新的在前
	public class RDScroll : RD
	{
		public List<Ts> ts;
		public List<As> cs;

		public override void CombineNet(DNet _data)
		{
			if (_data == null) return;
			DNetScroll tData = (DNetScroll)_data;
			// Null lists in the payload stay null here.
			ts = tData.ts;
			cs = tData.cs;
		}

		//一条发言及发言者
		public class Ts
		{
			public int i;		//发言id
			public int t;		//UWinChat.ChatItemEnum
			public string c;	//内容
			public string u;	//uid
			public string n;	//名字
			public int l;		//等级
			public int m;		//头像
			public string e;	//经验 "当前/最大"
			public int mystar;
			public int leader;
			public int lstar;
			public int wake;
			public int chg;
		}

		//系统公告
		public class As
		{
			public string c;
		}
	}

	/// <summary>
	/// Payload shape read by CombineNet.
	/// </summary>
	public class DNetScroll : DNet
	{
		public List<RDScroll.Ts> ts;
		public List<RDScroll.As> cs;
	}
}
