/*
 * Holds one rune's data and fills it from a network rune.
 */
using System;
using System.Collections.Generic;

namespace mivitia.VeldeTor
{
	//御守(符文): 套装, 镶嵌位置, 品质, 强化等级与属性
	[Serializable]
	public class RDRune : RD
	{
		//镶嵌位置, 从上方顺时针 1-6
		public enum RuneIdx { Up = 1, UpRight = 2 }
		//品质, Lang 公共组 30 + 品质
		public enum RuneQuality { Common = 1, Good = 2, Hero = 4, EXACTING = 5 }
		//套装, Lang 公共组 20 + 套装
		public enum RuneSet { YongSheng = 1, BLOCK = 7, ShiXue = 10 }

		public int id;
		public string name;
		public string desc;
		public int kindId;
		public RuneSet runeSet;
		public RuneIdx runeIdx;
		public int strenLv;
		public int star;
		public RuneQuality quality;
		public int removePrice;
		public int salePrice;
		public RDRuneProp mainProp;
		public RDRuneProp prefProp;
		public List<RDRuneProp> extProp = new List<RDRuneProp>();

		public override void CombineNet(DNet _data)
		{
			if (_data == null) return;
			DNetRune tRune = (DNetRune)_data;
			id = tRune.id;
			// setid feeds both kindId and runeSet. A number with no named enum member still casts
			// and keeps its raw value.
			kindId = tRune.setid;
			runeSet = (RuneSet)tRune.setid;
			runeIdx = (RuneIdx)tRune.idx;
			strenLv = tRune.strenlv;
			star = tRune.star;
			quality = (RuneQuality)tRune.quality;
			removePrice = tRune.removePrice;
			salePrice = tRune.salePrice;
			// Either prop is null when the payload carries none.
			mainProp = RDRuneProp.Create(tRune.mainProp);
			prefProp = RDRuneProp.Create(tRune.prefProp);
			// Clearing first makes a repeated combine replace the extra props instead of adding to
			// them; a null prop list leaves the list empty.
			extProp.Clear();
			if (tRune.extProp != null)
			{
				foreach (DNetRune.Prop tProp in tRune.extProp)
				{
					extProp.Add(RDRuneProp.Create(tProp));
				}
			}
		}
	}
}
