/*
 * Item record: integer ids, levels and prices plus a main, a preferred and a list of extra Props,
 * each an id with a float value.
 */
using System.Collections.Generic;
using UnityEngine;

namespace mivitia.VeldeTor{
	public class MCrb{
		public int id;
		public int setid;
		public int idx;
		public int strenlv;
		public int star;
		public int quality;
		public int removePrice;
		public int salePrice;
		public Prop mainProp;
		public Prop prefProp;
		public List<Prop> extProp;
		public class Prop{
			public int id;
			public float value;
		}
	}
}
