/*
 * Parsed asset config: dic maps a group name, such as the RES_ constants, to the list of Item
 * entries in that group, and an Item's t gives its AssetType.
 */
using System.Collections.Generic;

namespace mivitia.VeldeTor
{
	//资源配置 (cf.txt / first.txt), 按组存放每个资源的信息
	public class AssetConfig
	{
		//组名
		public const string RES_DB = "DB";
		public const string RES_MODEL = "Model";
		public const string RES_SCENE = "Scene";
		public const string RES_SOUND = "Sound";
		public const string RES_UIATLAS = "UIAtlas";
		public const string RES_UITEXTURE = "UITexture";

		public Dictionary<string, List<Item>> dic = new Dictionary<string, List<Item>>();

		public class Item
		{
			//资源名 "组&子目录&名.unity3d"
			public string n;
			//相对路径
			public string p;
			//版本
			public int v;
			public AssetType t;
			//md5 (UtilHash)
			public string m;
			//2 为后台下载
			public int d;
		}
	}
}
