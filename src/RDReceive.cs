/*
 * Converts a reward payload into currency values plus lists of runes, essences, units and items.
 */
using System.Collections.Generic;

namespace mivitia.VeldeTor
{
	//服务器发放的奖励: 货币, 御守, 勾玉, 式神, 道具
	public class RDReceive : RD
	{
		public int s;			//金币
		public int p;			//体力
		public int g;			//元宝
		public int pvp;			//竞技币
		public int h;			//荣誉
		public List<RDRune> runeList = new List<RDRune>();
		public List<RDEssence> essence = new List<RDEssence>();
		public List<RDUnit> unitList = new List<RDUnit>();
		public List<RDItem> item = new List<RDItem>();
		public List<RDUnit> addUnitList = new List<RDUnit>();	//RDPet.CombineNewPet 填入的新式神

		public override void CombineNet(DNet _data)
		{
			if (_data == null) return;
			DNetReceive tData = (DNetReceive)_data;
			// Currency values are overwritten on each call. The lists below are appended to and
			// never cleared, so repeated calls on one object accumulate entries.
			s = tData.s;
			p = tData.p;
			g = tData.g;
			pvp = tData.pvp;
			h = tData.h;
			if (tData.rune != null)
			{
				foreach (DNetRune tRune in tData.rune) runeList.Add(RD.Create<RDRune>(tRune));
			}
			if (tData.essence != null)
			{
				foreach (DNetEssence tEssence in tData.essence) essence.Add(RD.Create<RDEssence>(tEssence));
			}
			if (tData.pet != null)
			{
				foreach (DNetUnit tUnit in tData.pet) unitList.Add(RD.Create<RDUnit>(tUnit));
			}
			if (tData.item != null)
			{
				foreach (DNetItem tItem in tData.item) item.Add(RD.Create<RDItem>(tItem));
			}
		}
	}
}
