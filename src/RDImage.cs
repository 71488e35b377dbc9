using UnityEngine;

namespace mivitia.VeldeTor{
	/// <summary>
	/// 好友卡片集结构 
	/// </summary>
	public class RDImage:RD
	{
		/// <summary>
		/// 好友卡片集 cid,cid,...
		/// </summary>
		public string cids;
		
		/// <summary>
		/// cids is kept as the raw "cid,cid,..." string, and splitting is left to callers. Null
		/// input keeps the previous value.
		/// </summary>
		public override void CombineNet (DNet _data)
		{
			if (_data == null) {
				return;
			}
			DNetImage tImage = (DNetImage)_data;
			this.cids = tImage.cids;
		}
	}
	
	public class DNetImage:DNet
	{
		/// <summary>
		/// 好友卡片集 cid,cid,...
		/// </summary>
		public string cids;
	}
}
