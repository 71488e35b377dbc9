/*
 * Builds rune texts. A set's name is its effect text from Lang plus a shared suffix, and RuneName
 * can wrap that name in an NGUI colour tag chosen by quality.
 */
namespace mivitia.VeldeTor
{
	// 拼界面文字: 御守(符文)名, 套装名与套装效果
	public static class UtilText
	{
		//同一式神镶嵌几个同套装御守得到套装效果
		public const int RUNE_SET_NUM = 2;

		//_color 时按品质上色
		public static string RuneName(RDRune _rune, bool _color)
		{
			string tName = RuneSetEnum(_rune.runeSet);
			if (!_color)
			{
				return tName;
			}
			// "[-]" closes the colour, so a Good rune gives "[5adc2d]name[-]".
			return "[" + RuneQualityColor(_rune.quality) + "]" + tName + "[-]";
		}

		//套装名, 如 "永生御守"
		public static string RuneSetEnum(RDRune.RuneSet _set)
		{
			return RuneSetEffect(_set) + CommonDefine.NAME_GUARDIAN;
		}

		/// <summary>
		/// Every set returns RUNE_SET_NUM; _set is not read.
		/// </summary>
		public static int RuneSetNum(RDRune.RuneSet _set)
		{
			return RUNE_SET_NUM;
		}

		//套装效果, 即套装对应的技能名(Lang 公共组 21 起)
		public static string RuneSetEffect(RDRune.RuneSet _set)
		{
			// This reads Lang group 1, entry 20 plus the set's enum value, so a set whose value is
			// 1 reads entry 21.
			return Lang.inst().Get(1, 20 + (int)_set);
		}

		static string RuneQualityColor(RDRune.RuneQuality _quality)
		{
			switch (_quality)
			{
				case RDRune.RuneQuality.Common:
					return "ffffff";
				case RDRune.RuneQuality.Good:
					return "5adc2d";
				case RDRune.RuneQuality.Hero:
					return "c850ff";
				case RDRune.RuneQuality.EXACTING:
					return "ff9600";
				default:
					return "3cb4ff";
			}
		}
	}
}
