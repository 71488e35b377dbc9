/*
 * Turns a unit, head id, city or element into a pair of image name (Key) and source (Value). Small
 * icons and city heads name a sprite inside an atlas. Card, head, art and team images are single
 * textures, and their Value is the unit texture folder plus the same name. Element icons take both
 * their name and their atlas from Cf.
 */
using System.Collections.Generic;

namespace mivitia.VeldeTor
{
	// 式神(单位)各处图片的位置: Key 为图名, Value 为图集或图的路径; 式神按 kindId 取图
	public static class UtilItem
	{
		const string ATLAS_UNIT_ICON = "internalNGUI/Atlas/IconUnit/IconUnit";
		const string ATLAS_CITY_HEAD = "internalNGUI/Atlas/IconCity/IconCity";
		const string PATH_UNIT_TEXTURE = "internalNGUI/Textures/Unit/";

		//图集中的小头像(列表, 图鉴)
		public static KeyValuePair<string, string> GetUnitIconInfo(RDUnit _unit)
		{
			// The name is "icon_" plus kindId, so kindId 105 gives "icon_105" in the unit icon
			// atlas.
			return new KeyValuePair<string, string>("icon_" + _unit.kindId, ATLAS_UNIT_ICON);
		}

		//战斗卡牌上的半身像
		public static KeyValuePair<string, string> GetFightUnitIconInfo(RDUnit _unit)
		{
			return UnitTexture("card_", _unit);
		}

		//界面上的大头像(主界面, 结算, 试炼塔)
		public static KeyValuePair<string, string> GetUIHeadInfo(RDUnit _unit)
		{
			return UnitTexture("head_", _unit);
		}

		//原画(立绘)
		public static KeyValuePair<string, string> GetUnitOrigInfo(RDUnit _unit)
		{
			return UnitTexture("orig_", _unit);
		}

		//队伍界面上的全身像
		public static KeyValuePair<string, string> GetUnitTeamImgInfo(RDUnit _unit)
		{
			return UnitTexture("team_", _unit);
		}

		//好友的头像, _headId 为所选头像式神的 kindId
		public static KeyValuePair<string, string> GetFriendHeadInfo(int _headId)
		{
			// This uses the same rule as GetUnitIconInfo, so a head id equal to a unit's kindId
			// shows that unit's icon.
			return new KeyValuePair<string, string>("icon_" + _headId, ATLAS_UNIT_ICON);
		}

		//邮件发件人的头像, _headId 同上
		public static KeyValuePair<string, string> GetMailHeadInfo(int _headId)
		{
			return GetFriendHeadInfo(_headId);
		}

		//地下城城市的头像, _idx 为头像序号(守关式神的属性等)
		public static KeyValuePair<string, string> GetCityHeadInfo(int _cityId, int _idx)
		{
			// For example, city 3 with index 2 gives "city_3_2" in the city head atlas.
			return new KeyValuePair<string, string>("city_" + _cityId + "_" + _idx, ATLAS_CITY_HEAD);
		}

		//小的属性图标, _new 时用新样式
		public static KeyValuePair<string, string> GetElementIconSmallNew(Cf.ElementEnum _element, bool _new)
		{
			string tName = Cf.ELEMENT_ + "small_" + Cf.GetTexSuffixByElement(_element);
			// With _new, "_new" is appended to the name. The atlas is Cf.ATLAS_BASE either way.
			return new KeyValuePair<string, string>(_new ? tName + "_new" : tName, Cf.ATLAS_BASE);
		}

		/// <summary>
		/// For example, "card_" with kindId 105 gives ("card_105",
		/// "internalNGUI/Textures/Unit/card_105").
		/// </summary>
		static KeyValuePair<string, string> UnitTexture(string _prefix, RDUnit _unit)
		{
			string tName = _prefix + _unit.kindId;
			return new KeyValuePair<string, string>(tName, PATH_UNIT_TEXTURE + tName);
		}
	}
}
