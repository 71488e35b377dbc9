using System.Collections.Generic;

namespace mivitia.VeldeTor
{
	//每月签到
	public class RDSignin : RD
	{
		public int e;		//几天后初始化
		public int m;		//月份
		public int flag;	//>0 今天已签到
		public List<Ts> ts;

		public override void CombineNet(DNet _data)
		{
			if (_data == null) return;
			DNetSignin tData = (DNetSignin)_data;
			e = tData.e;
			m = tData.m;
			flag = tData.flag;
			ts = tData.ts;
		}

		//一天的奖励
		public class Ts
		{
			public string i;	//第几天, 签到时发回服务器
			public string t;	//奖励种类 1友情 2荣誉 3星 4体力 5宝石 6金币 7式神 8道具 9符文
			public string c;	//数量, 或 "id,数量"
			public string f;	//1 已签到
		}
	}

	public class DNetSignin : DNet
	{
		public int e;
		public int m;
		public int flag;
		public List<RDSignin.Ts> ts;
	}
}
