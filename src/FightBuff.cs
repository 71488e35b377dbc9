/*
 * Builds buff description text from config rows looked up by win-streak count, either the whole
 * buff or the increase over the previous row.
 */
using UnityEngine;

namespace mivitia.VeldeTor
{
	// 玩家对战的连胜加成(config_pvp_buff, 行号即连胜次数)的说明文字
	public class FightBuff
	{
		//当前 _count 连胜的全部加成
		public static string BuffStyle(int _count)
		{
			return Describe(RDPVPUser.GetById(_count), null);
		}

		//再胜一场时追加的加成, 2连胜起才有加成
		public static string BuffNext(int _count)
		{
			// Example: _count 0 or 1 compares row 2 with row 1; _count 5 compares row 6 with row
			// 5.
			int tNext = Mathf.Max(2, _count + 1);
			return Describe(RDPVPUser.GetById(tNext), RDPVPUser.GetById(tNext - 1));
		}

		static string Describe(RDPVPUser.RDPVPBuff _buff, RDPVPUser.RDPVPBuff _prev)
		{
			if (_buff == null)
			{
				return string.Empty;
			}
			// With no previous row a freshly constructed buff is the baseline, so the full values
			// are shown.
			RDPVPUser.RDPVPBuff tPrev = _prev ?? new RDPVPUser.RDPVPBuff();
			//依次为 体力 攻击 防御 速度 暴击 暴伤 命中 闪避, 文字 Lang(1, 11..18)
			int[] tRates = {
				_buff.hpRate - tPrev.hpRate, _buff.atkRate - tPrev.atkRate, _buff.defRate - tPrev.defRate, _buff.spdRate - tPrev.spdRate,
				_buff.critRate - tPrev.critRate, _buff.critHurtRate - tPrev.critHurtRate, _buff.hitRate - tPrev.hitRate, _buff.hitOffsetRate - tPrev.hitOffsetRate,
			};
			string tStr = string.Empty;
			for (int i = 0; i < tRates.Length; i++)
			{
				if (tRates[i] != 0)
				{
					tStr += Lang.inst().Get(1, 11 + i) + "+" + tRates[i] + "%  ";
				}
			}
			if (_buff.point != tPrev.point)
			{
				tStr += Lang.inst().Get(1, 5) + "+" + (_buff.point - tPrev.point);
			}
			// Each stat with a nonzero difference adds a segment ending in two spaces, which Trim
			// drops at the end. A missing row yields an empty string.
			return tStr.Trim();
		}
	}
}
