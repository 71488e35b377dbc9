using System.Collections.Generic;

namespace mivitia.VeldeTor
{
	//巫女祈愿: 给我方式神加属性
	public class RDWitchwish : RD
	{
		public List<Ts> ts;
		public int num;				//拥有的巫女之泪

		public override void CombineNet(DNet _data)
		{
			if (_data == null) return;
			ts = ((DNetWitchwish)_data).ts;
			num = ((DNetWitchwish)_data).num;
		}

		public class Ts
		{
			public int id;			//1攻击 2防御 3生命 4闪避 5命中 6暴击 7暴伤
			public int lv;			//0 未祈愿
			public string addvals;	//每级加成 "a,b,..."
			public string costs;	//每级消耗的巫女之泪 "a,b,..."
			public int openlv;		//开启等级
		}
	}

	public class DNetWitchwish : DNet
	{
		public List<RDWitchwish.Ts> ts;
		public int num;
	}
}
