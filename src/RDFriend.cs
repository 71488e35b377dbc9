using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace mivitia.VeldeTor{
	/// <summary>
	/// Holds nothing itself; it only groups the friend message types.
	/// </summary>
	public class RDFriend
	{
		/// <summary>
		/// 好友菜单
		/// </summary>
		public class RDFriendadd
		{
			public List<Ts> ts;
			/// <summary>
			/// 好友游戏名称列表。8
			/// </summary>
			public List<Ts> fs;
		}
		/// <summary>
		/// 邀请
		/// </summary>
		public class RDFriendinvite
		{
			/// <summary>
			/// 已邀请次数
			/// </summary>
			public int invi;
			/// <summary>
			/// 邀请成功者列表
			/// </summary>
			public List<Ts> ts;
		}

		/// <summary>
		/// 好友列表
		/// </summary>
		public class RDFriendlist
		{
			/// <summary>
			/// 好友上限
			/// </summary>
			public int maxfri;
			/// <summary>
			/// 邀请成功者列表
			/// </summary>
			public List<Ts> ts;
		}
		
		/// <summary>
		/// 好友菜单 邀请获得SSR ID
		/// </summary>
		public class Ts
		{
			public string id;
			public string name;
			public int lv;
			public int headid;
			public string ltime;
			public int flag;//在线状态 0:在线,1:离线 2:好友请求 3:好友邀请  4:系统邀请
			public int ranking;
			public int point;
			public int star;
		}

		public class RDFriendpet
		{
			public string uid;
			public string name;
			public int flag;
			public DNetUnit fs;
			private RDUnit mUnit;
			/// <summary>
			/// Built from fs on the first read and kept. While fs is null it returns null and
			/// retries on the next read. Later changes to fs are not picked up once mUnit is set.
			/// </summary>
			public RDUnit unit
			{
				get{
					if(mUnit == null)
					{
						if(fs != null)
						{
							mUnit = RD.Create<RDUnit>(fs);
						}
						else{
							return null;
						}
					}
					return mUnit;
				}

			}
		}
	}
}
