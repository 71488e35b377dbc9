namespace mivitia.VeldeTor
{
	//御神坛: 用记忆石兑换道具或式神
	public class RDYuShenTan
	{
		//一个兑换项
		public class CTs
		{
			public int id;		//兑换时发回服务器
			public EType kind;
			public int iid;		//道具id 或 式神kindId
			public int gnum;	//道具数量
			public int nnum;	//需要的记忆石
			public int flag;	//1 已兑换
		}
	}
}
