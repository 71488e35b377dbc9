using UnityEngine;

namespace mivitia.VeldeTor{
	/// <summary>
	/// 好友防御结构 
	/// </summary>
	public class RDFriendDef:RD
	{
		/// <summary>
		/// 防御怪兽ids
		/// </summary>
		public string defence;
		
		/// <summary>
		/// 合并网络数据到DR
		/// </summary>
		/// <param name="_data">_data.</param>
		public override void CombineNet (DNet _data)
		{
			// Null input leaves defence unchanged. Any other DNet type fails the cast below.
			if (_data == null) {
				return;
			}
			DNetFriendDef tFriendDef = (DNetFriendDef)_data;
			this.defence = tFriendDef.defence;
		}

	}
	public class DNetFriendDef:DNet
	{
		/// <summary>
		/// 防御怪兽ids
		/// </summary>
		public string defence;
	}
}
