/*
 * Keeps a rune list and merges network runes into it by id.
 */
using System.Collections.Generic;

namespace mivitia.VeldeTor
{
	//御守列表: 玩家的御守仓库或一个式神镶嵌的御守
	public class RDNRune : RD
	{
		public List<RDRune> runeList = new List<RDRune>();

		public override void CombineNet(DNet _data)
		{
			if (_data == null) return;
			DNetNRune tData = (DNetNRune)_data;
			// A missing payload or list leaves the current runes untouched.
			if (tData.ts == null) return;
			List<RDRune> tList = new List<RDRune>();
			foreach (DNetRune tRune in tData.ts)
			{
				tList.Add(RD.Create<RDRune>(tRune));
			}
			CombineNewRune(tList);
		}

		//新得到或强化后的御守: 同 id 的替换, 其余加入
		public void CombineNewRune(List<RDRune> _runeList)
		{
			if (_runeList == null) return;
			foreach (RDRune tRune in _runeList)
			{
				// Matching is on id only. An existing rune is replaced in place, keeping its
				// position, and no rune is ever removed.
				int tIdx = runeList.FindIndex(delegate(RDRune _one) { return _one.id == tRune.id; });
				if (tIdx >= 0)
				{
					runeList[tIdx] = tRune;
				}
				else
				{
					runeList.Add(tRune);
				}
			}
		}
	}
}
