/*
 * Builds one rune property from either a config cell or a network prop, returning null when the
 * source is empty.
 */
using System;

namespace mivitia.VeldeTor
{
	//御守的一条属性
	[Serializable]
	public class RDRuneProp
	{
		public Cf.PropEnum propEnum;
		public float propValue;

		//config_rune 的属性格: "属性id,数值", 空格为无
		public static RDRuneProp Create(string _str)
		{
			if (string.IsNullOrEmpty(_str)) return null;
			string[] tArr = _str.Split(',');
			RDRuneProp tProp = new RDRuneProp();
			tProp.propEnum = (Cf.PropEnum)UtilG.ConvertToInt32(tArr[0]);
			// Without a comma only the id is read and propValue stays 0; "3,12.5" gives id 3 and
			// value 12.5.
			if (tArr.Length > 1) tProp.propValue = UtilG.ConvertToFloat(tArr[1]);
			return tProp;
		}

		public static RDRuneProp Create(DNetRune.Prop _prop)
		{
			if (_prop == null) return null;
			RDRuneProp tProp = new RDRuneProp();
			tProp.propEnum = (Cf.PropEnum)_prop.id;
			tProp.propValue = _prop.value;
			return tProp;
		}
	}
}
