using UnityEngine;

namespace mivitia.VeldeTor{
	public class RDGuide:RD
	{
		/// <summary>
		/// 已经完成指引
		/// </summary>
		public string guides;
		
		/// <summary>
		/// guides is replaced wholesale by the server string. Null input keeps the previous value.
		/// </summary>
		public override void CombineNet (DNet _data)
		{
			if (_data == null) {
				return;
			}
			DNetGuide tGuide = (DNetGuide)_data;
			this.guides = tGuide.guides;
		}
		
	}

	public class DNetGuide:DNet{
		/// <summary>
		/// 已经完成指引
		/// </summary>
		public string guides;
	}

	public class GuideInfo{
		/// <summary>
		/// 条件ID
		/// </summary>
		public int id;
		/// <summary>
		/// 条件需要到达的数量
		/// </summary>
		public int condition;
	}
	
}
