using UnityEngine;

namespace mivitia.VeldeTor {
public class MVersion{
	
	/// <summary>
	/// Both polling intervals are in seconds and stay at 60 until overwritten.
	/// </summary>
	public int rt=60;//授权轮询频率（s）
	public int st=60;//服务器控制轮询频率（s）
	
	public string b;//,广告发布页地址。
	public string v;//对应平台最新版本号
	public int s;//强制更新标记
	public string iu;//, IOS APP下载链接。
	public string au;//, Android 渠道包下载地址。
	public string i;//IOS 预发布环境的授权服务器地址
	public string u;//测试用的本地-授权服务器地址
	public string d;//IOS 审核/推广 模式时使用的测试服地址
	public Vs[] vs;
	public Ts[] ts;
	
	public class Vs
	{
		public string n;
		public string v;
	}
	public class Ts
	{
		public string i;
		public string f;
		public string n;
		public string w;
		public string t;
		public string o;
		public string name;
		/// <summary>
		/// Starts as "1" unless overwritten.
		/// </summary>
		public string lvl ="1";
	}
}
}
