using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace mivitia.VeldeTor
{
	public class RDMail : RD {

		public class Award{
			public int id;//消息ID
			public int flag;//邮件状态 值：0已读,1未读
			public string title;//邮件标题
			public int num;//礼物数量
			public string day;//日期
			public int cid;//怪物卡ID
			public int headid;//发件人头像
		}

		public int fn;//好友申请数量
		public int gn;//邮件数量
		public List<Award> list;//邮件列表

		public override void CombineNet (DNet _data)
		{
			if (_data == null) {
				return;
			}
			DNetMail dnetMail = (DNetMail)_data;
			this.fn = dnetMail.fn;
			this.gn = dnetMail.gn;
			// Assigns the same List instance, so changes made through either object show in both.
			this.list = dnetMail.ts;
		}
	}

	public class DNetMail : DNet{
		public int fn;//好友申请数量
		public int gn;//邮件数量
		public List<RDMail.Award> ts;//邮件列表
	}
}
