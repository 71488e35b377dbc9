/*
 * String constants for NGUI atlas, texture and font resource paths, so callers share one spelling
 * of each directory.
 */
namespace mivitia.VeldeTor
{
	//常用资源路径 (与 Cf.Path_* 相同的目录)
	public class Path
	{
		public const string BASE_ATLAS = "internalNGUI/Atlas/Base";
		public const string TEXT_ATLAS = "internalNGUI/Atlas/Text";
		public const string TIME_ATLAS = "internalNGUI/Atlas/Time";
		public const string ITEM_ICON = "internalNGUI/Atlas/IconItem/IconItem";
		public const string COMMON_BG = "internalNGUI/Textures";
		public const string NGUI_FONT_NUM = "NGUI/Font/num";
	}
}
