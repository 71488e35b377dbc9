/*
 * Rune record from the server: set, slot, strengthening, star, quality and prices, plus a main
 * Prop, a preferred Prop and a list of extra Prop entries.
 */
using System.Collections.Generic;

namespace mivitia.VeldeTor
{
	//服务器的一个御守(符文), 由 RDRune 组合
	public class DNetRune : DNet
	{
		public int id;
		public int setid;		//套装
		public int idx;			//镶嵌位置 1-6
		public int strenlv;
		public int star;
		public int quality;
		public int removePrice;
		public int salePrice;
		public Prop mainProp;
		public Prop prefProp;
		public List<Prop> extProp;

		public class Prop
		{
			public int id;			//Cf.PropEnum
			public float value;
		}
	}
}
