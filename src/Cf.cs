using System.Collections.Generic;
using UnityEngine;

namespace mivitia.VeldeTor
{
	//全局配置: 路径, 资源名, 服务器参数, 引导状态与各类枚举
	public class Cf
	{
		#region 路径
		public static string APP_PERSIST;
		public static string APP_DATAPath;
		public static string APP_STREAMING;

		//平台标识, 资源与数据库目录用
		public static string GetPlatFlag()
		{
#if UNITY_IPHONE
			return "IOS";
#else
			return "Android";
#endif
		}

		//WWW读本地文件的前缀
		public static string GetPlatPrefix()
		{
			return "file://";
		}

		//本地下载资源的目录
		public static string clientAssetDirPath { get { return APP_PERSIST + "/RgAssets/" + GetPlatFlag() + "/"; } }

		//StreamingAssets目录(WWW地址), 安卓下本身就是jar:地址
		public static string dirStreamingAssetsDirPath
		{
			get { return (APP_STREAMING.Contains("://") ? APP_STREAMING : GetPlatPrefix() + APP_STREAMING) + "/"; }
		}

		//当前下载资源的地址, AssetUpdate 决定用线上还是首包
		public static string URL_RES_BASE = string.Empty;
		public static string URL_RES_BASE_CONST { get { return VeldeTor.instance.theSDK.getBaseResUrl(); } }

		//是否使用StreamingAssets中的首包资源
		public static bool needUseFirst = true;
		#endregion

		#region 图集与纹理路径
		public const string atlasBase = "internalNGUI/Atlas/Base/Base";
		public const string atlasText = "internalNGUI/Atlas/Text/Text";
		public const string ATLAS_BASE = atlasBase;
		public const string ATLAS_TEXT = atlasText;
		public const string Path_Atlas_Base = "internalNGUI/Atlas/Base/";
		public const string Path_Atlas_Text = "internalNGUI/Atlas/Text/";
		public const string Path_Textures = "internalNGUI/Textures/";
		public const string Path_Texture_BaseBig = "internalNGUI/Textures/BaseBig/";
		public const string Path_ExternalTextures = "externalNGUI/Textures/";
		public const string NUM_NUM = "NGUI/Font/num";
		#endregion

		#region 图片名
		public const string BG_1 = "bg_1";
		public const string BG_3 = "bg_3";
		public const string BG_5 = "bg_5";
		public const string BG_74 = "bg_74";
		public const string BG_75 = "bg_75";
		public const string BG_76 = "bg_76";
		public const string BG_WHITE = "bg_white";
		public const string BTN_3 = "btn_3";
		public const string BTN_12 = "btn_12";
		public const string CLOSE_BTN = "close_btn";
		public const string EFFECT_3 = "effect_3";
		public const string ELEMENT_ = "element_";
		public const string ELEMENT_DARK = ELEMENT_ + "dark";
		public const string ELEMENT_FIRE = ELEMENT_ + "fire";
		public const string ELEMENT_LIGHT = ELEMENT_ + "light";
		public const string ELEMENT_WATER = ELEMENT_ + "water";
		public const string ELEMENT_WIND = ELEMENT_ + "wind";
		public const string EXP_BAR_3 = "exp_bar_3";
		public const string EXP_BG_3 = "exp_bg_3";
		public const string FLAG_2 = "flag_2";
		public const string FLAG_22 = "flag_22";
		public const string FLAG_32 = "flag_32";
		public const string FLAG_53 = "flag_53";
		public const string FLAG_62 = "flag_62";
		public const string FLAG_106 = "flag_106";
		public const string FLAG_118 = "flag_118";
		public const string FLAG_EVOL = "flag_evol";
		public const string FRAME_4 = "frame_4";
		public const string FRAME_WHITE = "frame_white";
		public const string HEAD_BG = "head_bg";
		public const string HEAD_FRAME = "head_frame";
		public const string LEADER_FRAME = "leader_frame";
		public const string LOCK_3 = "lock_3";
		public const string MAX = "max";
		public const string PANEL_BAR_2 = "panel_bar_2";
		public const string PANEL_BG_1 = "panel_bg_1";
		public const string PANEL_BG_2 = "panel_bg_2";
		public const string PANEL_BG_5 = "panel_bg_5";
		public const string PANEL_BG_7 = "panel_bg_7";
		public const string PANEL_BOX_2 = "panel_box_2";
		public const string PANEL_BTN_2 = "panel_btn_2";
		public const string PANEL_BTN_3 = "panel_btn_3";
		public const string PANEL_BTN_4 = "panel_btn_4";
		public const string PANEL_BTN_5 = "panel_btn_5";
		public const string PANEL_NAME_BG = "panel_name_bg";
		public const string PET_TYPE_ = "pet_type_";
		public const string SHADOW_PLAN_TEX = "shadow_plane";
		//Text图集中的文字
		public const string TEXT_biangeng = "biangeng";
		public const string TEXT_chushou = "chushou";
		public const string TEXT_guanbi = "guanbi";
		public const string TEXT_jineng = "jineng";
		public const string TEXT_juexing = "juexing";
		public const string TEXT_juexing_1 = "juexing_1";
		public const string TEXT_shezhishishen = "shezhishishen";
		public const string TEXT_shishen = "shishen";
		public const string TEXT_tujian = "tujian";
		public const string TEXT_xinxi = "xinxi";
		public const string TEXT_yushou = "yushou";

		//元素对应的图片/特效后缀
		public static string GetTexSuffixByElement(ElementEnum _element)
		{
			return _element.ToString().ToLower();
		}
		#endregion

		#region 字符与服务器参数
		public const string EMPTY = "";
		public const string SLASH = "/";
		public const string DATA_CODE_SUCCESS = "1";
		public const string SERVER_KEY_ACTION = "action";
		public const string SERVER_KEY_GUIDE = "guide";
		public const string SERVER_ACTION_KEY_D1 = "&key=d1";
		public const string SERVER_ACTION_KEY_D2 = "&key=d2";
		public const string SERVER_ACTION_KEY_D3 = "&key=d3";
		public const string SERVER_PARAM_NEW_A = "&a=";
		public const string SERVER_PARAM_NEW_C = "&c=";
		public const string SERVER_PARAM_NEW_E = "&e=";
		//世界地图(唯一)的id
		public const int MAP_ID_DEFAULT = 1;

		//Lang 的分组
		public static class CN_EnumerateType
		{
			public const int pop_ups = 2;
		}
		#endregion

		#region 屏幕适配 (设计尺寸960x640, 按比例扩展宽或高)
		private const float APP_WIDTH = 960f;
		private const int APP_HEIGHT = 640;
		private static float screenAspect { get { return (float)Screen.width / Screen.height; } }
		public static float screenToAppWidth { get { return screenAspect >= APP_WIDTH / APP_HEIGHT ? APP_HEIGHT * screenAspect : APP_WIDTH; } }
		public static int screenToAppHeight { get { return screenAspect >= APP_WIDTH / APP_HEIGHT ? APP_HEIGHT : (int)(APP_WIDTH / screenAspect); } }
		public static float screenToAppOffsetWidth { get { return (screenToAppWidth - APP_WIDTH) / 2f; } }
		public static float screenToAppOffsetHeight { get { return (screenToAppHeight - APP_HEIGHT) / 2f; } }
		#endregion

		#region 状态
		public static bool IS_DEBUG_LOG = false;
		public static bool IS_CLEANOUT = false;
		public static bool IS_SHILIANTA = false;
		public static bool IS_SHOW_TASKBAR = false;
		public static bool IS_GET_GEM_OR_GOLD_CLICK_MENU = false;
		public static bool IS_SHOWRUNHORSE_FORMAP = false;
		public static bool IS_SHOWRUNHORSE_FORSUMMON = true;
		public static BuildEnum HOMEMENU_TYPE = BuildEnum.Undefined;
		public static ReturnEntranceType RETURN_TYPE = ReturnEntranceType.Undefined;
		//主城任务提示 [id, 状态]
		public static List<int> RuneTaskListData = new List<int>();
		public static List<int> SummonTaskListData = new List<int>();
		//到不了的位置, 也用作最远的x
		public static readonly Vector3 VECTOR3_UNREACHABLE = new Vector3(-99999f, -99999f, -99999f);
		#endregion

		#region 新手引导
		//有引导数据时是否开启引导
		public const bool IS_GUIDE_BOOL = true;
		public static bool IS_GUIDE = false;
		public static GuideStep GUIDE_STEP = GuideStep.Step_defined;
		public static int GUIDE_STEP_IDX = 0;
		public static int GUIDE_CONDITION = 0;
		//服务器给的未完成的引导
		public static List<GuideInfo> GUIDE_ARR = new List<GuideInfo>();

		public static bool IsHaveGuide(GuideStep _step)
		{
			for (int i = 0; i < GUIDE_ARR.Count; i++) {
				if (GUIDE_ARR[i].id == (int)_step) {
					return true;
				}
			}
			return false;
		}

		//引导完成后去掉
		public static void RemoveGuideInfo(GuideStep _step)
		{
			GUIDE_ARR.RemoveAll(_info => _info.id == (int)_step);
		}
		#endregion

		//属性克制: 水克火, 火克风, 风克水, 光暗互克. 1 攻方有利, -1 攻方不利, 0 无
		private static readonly Dictionary<ElementEnum, ElementEnum> mBeatDic = new Dictionary<ElementEnum, ElementEnum>() {
			{ElementEnum.Water, ElementEnum.Fire}, {ElementEnum.Fire, ElementEnum.Wind}, {ElementEnum.Wind, ElementEnum.Water},
			{ElementEnum.Light, ElementEnum.Dark}, {ElementEnum.Dark, ElementEnum.Light},
		};
		public static int CheckAdditiveEffect(ElementEnum _atk, ElementEnum _def)
		{
			ElementEnum tBeat;
			if (mBeatDic.TryGetValue(_atk, out tBeat) && tBeat == _def) {
				return 1;
			}
			if (mBeatDic.TryGetValue(_def, out tBeat) && tBeat == _atk) {
				return -1;
			}
			return 0;
		}

		#region 枚举
		//config_base.element
		public enum ElementEnum { Common = 0, Water = 1, Fire = 2, Wind = 3, Light = 4, Dark = 5 }
		//config_essence.kind
		public enum EssenceEnum { Magic = 1, Fire = 2, Water = 3, Wind = 4, Light = 5, Dark = 6 }
		//config_base.kindFunc
		public enum AtkOrDef { Attack = 1, Defence = 2, Power = 3, Aid = 4, Doctor = 5, Material = 6 }
		//config_base.kind
		public enum PetKindEnum { Common = 0, Angel = 1, AwakeAngle = 2 }
		//config_item.kind
		public enum ItemKindEnum { Gem = 1, Gold = 2, Power = 3, PVPPower = 4, Honor = 5 }
		//掉落物品id
		public enum DropInfoTypeEnum { crystal = 2001, gold = 2002, power = 2003 }
		//config_buff.buffType, 值由数据决定
		public enum BuffTypeEnum { }
		//符文属性id, 值由数据决定
		public enum PropEnum { }
		public enum TeamIndex { }
		//建筑id, 与主城菜单 menuIndex 一致
		public enum BuildEnum { Undefined = 0, Hospital = 1, Transport = 2, Summon = 3, MagicShop = 4, Pool = 5, Strength = 6, Pubs = 7, Mined = 8, YuShenTan = 9, ShiLianTa = 10, JingJiChang = 11 }
		//战斗类型, 与 UWinTeam.fightType 一致
		public enum MapOrCityEnum { City = 1, Map = 2, PVC = 3, PVP = 4, PVPB = 5, SLT = 6, JJC = 7 }
		public enum FightResultEnum { FightFail = 0, FightWin = 1 }
		//动作, 次序同 config_model 的动作列
		public enum Anim { Undefined = 0, ATTACK_IDLE, WIN, ATTACK, DEATH, BEENATTACKED, DIZZ, SHOWTIME }
		//config_particle.blindPoint, 0 视为胸口
		public enum BlindingPosition { None = 0, ChestPoint = 1, Mouth = 2, FootBetweenLR = 3 }
		public enum UnitSort { StrengthSort = 0, EvolveSort = 1, ElementSort = 2, RecentUseSort = 3 }
		public enum ReturnEntranceType { Undefined = 0, WinChart = 1 }

		//引导id(与服务器 guides 中的id一致): 第N步为N, 第N步的第M小步为N*100+M, 模块内引导另起
		public enum GuideStep
		{
			Step_defined = 0,
			Step_one = 1, Step_two = 2, Step_three = 3, Step_four = 4, Step_five = 5, Step_six = 6, Step_seven = 7, Step_eight = 8,
			Step_nine = 9, Step_ten = 10, Step_eleven = 11, Step_twelve = 12, Step_thirteen = 13, Step_fourteen = 14, Step_fifteen = 15,
			Step_sixteen = 16, Step_seventeen = 17, Step_eighteen = 18, Step_nineteen = 19, Step_twenty = 20,
			Step_twenty_three = 23, Step_twenty_five = 25, Step_twenty_six = 26, Step_twenty_seven = 27, Step_twenty_nine = 29,
			Step_thirty = 30, Step_thirty_one = 31, Step_thirty_three = 33, Step_thirty_four = 34, Step_thirty_five = 35,
			Step_thirty_seven = 37, Step_thirty_eight = 38, Step_thirty_nine = 39,
			Step_forty_one = 41, Step_forty_two = 42, Step_forty_three = 43, Step_forty_five = 45, Step_forty_six = 46,
			Step_forty_seven = 47, Step_forty_nine = 49, Step_fifty = 50, Step_fifty_two = 52,
			Step_sixty = 60, Step_sixty_one = 61, Step_sixty_two = 62, Step_sixty_three = 63, Step_sixty_four = 64,
			Step_sixty_five = 65, Step_sixty_six = 66, Step_sixty_seven = 67,
			Step_eighty = 80, Step_eighty_one = 81, Step_eighty_two = 82, Step_eighty_three = 83, Step_eighty_four = 84,
			Step_eighty_five = 85, Step_eighty_six = 86,
			Step_one_one = 101, Step_one_two = 102, Step_four_one = 401, Step_five_one = 501, Step_six_one = 601,
			Step_eight_one = 801, Step_eight_two = 802, Step_nine_one = 901, Step_eleven_one = 1101, Step_twelve_one = 1201,
			Step_seventeen_one = 1701, Step_seventeen_two = 1702, Step_seventeen_three = 1703,
			//式神/强化界面内的引导
			Step_Pet_two = 10002, Step_Pet_three = 10003, Step_Pet_six = 10006, Step_Strength_seven = 20007,
		}
		#endregion
	}
}
